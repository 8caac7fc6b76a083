/*
 * Sends request 1119 with no parameters, writes nothing, and decodes nothing from the reply.
 */
using UnityEngine;

public class Action1119 : GameAction
{
	private ActionResult actionResult;
	public Action1119()
		: base(1119)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
