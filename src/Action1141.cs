/*
 * Sends request 1141 with one Content string from the action parameters and reads nothing from the
 * reply.
 */
using UnityEngine;

public class Action1141 : GameAction
{
	private ActionResult actionResult;
	public Action1141()
		: base(1141)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
        writer.writeString("Content", actionParam.Get<string>("Content"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
