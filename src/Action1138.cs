/*
 * Sends request 1138 with no parameters, writes nothing, and decodes nothing from the reply.
 */
using UnityEngine;

public class Action1138 : GameAction
{
	private ActionResult actionResult;
	public Action1138()
		: base(1138)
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
