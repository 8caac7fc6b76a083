/*
 * Sends request 1112 with nine strings, openid through session_type, written in a fixed order from
 * the action parameters. The reply is a single message string, which is stored under MSG in a new
 * ActionResult and also written to the Unity log.
 */
using UnityEngine;

public class Action1112 : GameAction
{
	private ActionResult actionResult;
	public Action1112()
		: base(1112)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("openid", actionParam.Get<string>("openid"));
		writer.writeString("openkey", actionParam.Get<string>("openkey"));
        writer.writeString("pay_token", actionParam.Get<string>("pay_token"));
		writer.writeString("payitem", actionParam.Get<string>("payitem"));
		writer.writeString("goodsmeta", actionParam.Get<string>("goodsmeta"));
		writer.writeString("pf", actionParam.Get<string>("pf"));
		writer.writeString("pfkey", actionParam.Get<string>("pfkey"));
		writer.writeString("session_id", actionParam.Get<string>("session_id"));
		writer.writeString("session_type", actionParam.Get<string>("session_type"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		string text = reader.readString();
		this.actionResult = new ActionResult();
		this.actionResult["MSG"] = text;
		UnityEngine.Debug.Log(text);
	}
	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
