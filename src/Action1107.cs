/*
 * Sends request 1107 with a single integer, type, taken from the action parameters; nothing is
 * read from the reply.
 */
using UnityEngine;

public class Action1107 : GameAction
{
	private ActionResult actionResult;
	public Action1107()
		: base(1107)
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
