/*
 * Sends a Code string with request 1123, then reads one integer from the reply and returns it
 * under VALUE in a new ActionResult.
 */
using UnityEngine;

public class Action1123 : GameAction
{
	private ActionResult actionResult;
	public Action1123()
		: base(1123)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("Code", actionParam.Get<string>("Code"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["VALUE"] = reader.getInt();
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
