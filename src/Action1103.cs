/*
 * Sends request 1103 carrying the OrderInfo string and decodes a single integer reply, stored
 * under DIAMOND in a fresh ActionResult that GetResponseData then returns.
 */
using UnityEngine;

public class Action1103 : GameAction
{
	private ActionResult actionResult;
	public Action1103()
		: base(1103)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("OrderInfo", actionParam.Get<string>("OrderInfo"));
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
