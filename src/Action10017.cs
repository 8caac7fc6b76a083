using UnityEngine;

/// <summary>
/// Signs in with a store account: the retail id and the store's uid and session, which the sign-in
/// code puts into GameSetting before sending. The reply body carries nothing.
/// </summary>
public class Action10017 : GameAction
{
	private ActionResult actionResult;
	public Action10017()
		: base(10017)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("RetailID", GameSetting.Instance.RetailID);
		writer.writeString("FB_UID", GameSetting.Instance.FB_UID);
		writer.writeString("FB_Session", GameSetting.Instance.FB_Session);
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
