/*
 * Sends request 1132 with one name string from the action parameters; the reply is not decoded and
 * no result is built.
 */
using UnityEngine;

public class Action1132 : GameAction
{
	private ActionResult actionResult;
	public Action1132()
		: base(1132)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
        writer.writeString("name", actionParam.Get<string>("name"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
