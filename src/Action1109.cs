/*
 * Sends request 1109 with four order strings and reads back a signature and an order id, which are
 * returned together under MSG.
 */
using UnityEngine;

public class Action1109 : GameAction
{
	private ActionResult actionResult;
	public Action1109()
		: base(1109)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("orderAmount", actionParam.Get<string>("orderAmount"));
		writer.writeString("orderTitle", actionParam.Get<string>("orderTitle"));
		writer.writeString("orderDesc", actionParam.Get<string>("orderDesc"));
		writer.writeString("extInfo", actionParam.Get<string>("extInfo"));
	}
	protected override void DecodePackage(NetReader reader)
	{
        string sign = reader.readString();
        string retailOrderId = reader.readString();

        this.actionResult = new ActionResult();
        // The order id comes first though it was read second: with sign "s" and id "o", MSG
        // becomes "o|s", so a split on '|' yields the id at index 0.
        this.actionResult["MSG"] = retailOrderId + "|" + sign;
        Common.log("cp服务器回调支付信息 订单号：" + retailOrderId + "签名：" + sign);
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
