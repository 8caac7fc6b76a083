using UnityEngine;

/// <summary>
/// Sends the result (win) of an arena fight against the target ID; the reply body carries nothing.
/// </summary>
public class Action1058 : GameAction
{
	private ActionResult actionResult;
	public Action1058()
		: base(1058)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("win", actionParam.Get<int>("win"));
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
