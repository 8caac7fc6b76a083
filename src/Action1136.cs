/*
 * Sends request 1136 with a name string followed by an integer type, both taken from the action
 * parameters; nothing is read from the reply.
 */
using UnityEngine;

public class Action1136 : GameAction
{
	private ActionResult actionResult;
	public Action1136()
		: base(1136)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
        writer.writeString("name", actionParam.Get<string>("name"));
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
