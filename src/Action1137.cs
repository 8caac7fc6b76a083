/*
 * Sends request 1137 with one name string from the action parameters and decodes nothing from the
 * reply.
 */
using UnityEngine;

public class Action1137 : GameAction
{
	private ActionResult actionResult;
	public Action1137()
		: base(1137)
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
