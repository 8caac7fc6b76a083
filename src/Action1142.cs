/*
 * Sends request 1142 with one integer, type, from the action parameters; nothing is decoded from
 * the reply.
 */
using UnityEngine;

public class Action1142 : GameAction
{
	private ActionResult actionResult;
	public Action1142()
		: base(1142)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("type", actionParam.Get<int>("type"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
