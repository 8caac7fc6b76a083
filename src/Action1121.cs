/*
 * Sends request 1121 with two integers, ID followed by SubID, from the action parameters; nothing
 * is decoded from the reply and no result is built.
 */
using UnityEngine;

public class Action1121 : GameAction
{
	private ActionResult actionResult;
	public Action1121()
		: base(1121)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ID", actionParam.Get<int>("ID"));
		writer.writeInt32("SubID", actionParam.Get<int>("SubID"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
