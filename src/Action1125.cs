/*
 * Sends request 1125 with no parameters, writes nothing, and decodes nothing from the reply.
 */
using UnityEngine;

public class Action1125 : GameAction
{
	private ActionResult actionResult;
	public Action1125()
		: base(1125)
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
