using UnityEngine;

/// <summary>
/// Claims a mail's attachments by the mail's id; the reply body carries nothing (the caller credits them).
/// </summary>
public class Action1053 : GameAction
{
	private ActionResult actionResult;
	public Action1053()
		: base(1053)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ID", actionParam.Get<int>("ID"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
