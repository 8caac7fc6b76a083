/*
 * Sends request 1105 with two integers, ID followed by Count, from the action parameters; the
 * reply is not decoded and no result is built.
 */
using UnityEngine;

public class Action1105 : GameAction
{
	private ActionResult actionResult;
	public Action1105()
		: base(1105)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ID", actionParam.Get<int>("ID"));
		writer.writeInt32("Count", actionParam.Get<int>("Count"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
