/*
 * Sends request 1106 with the RetailUid and cpOrderId strings in that order, then reads one
 * integer from the reply and returns it under DIAMOND in a new ActionResult.
 */
using UnityEngine;

public class Action1106 : GameAction
{
	private ActionResult actionResult;
	public Action1106()
		: base(1106)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("RetailUid", actionParam.Get<string>("RetailUid"));
		writer.writeString("cpOrderId", actionParam.Get<string>("cpOrderId"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["DIAMOND"] = reader.getInt();
	}
	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
