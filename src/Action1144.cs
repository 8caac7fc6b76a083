/*
 * Sends request 1144 with one name string from the action parameters; the reply body is not read
 * and no result is built.
 */
using UnityEngine;

public class Action1144 : GameAction
{
	private ActionResult actionResult;
	public Action1144()
		: base(1144)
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
