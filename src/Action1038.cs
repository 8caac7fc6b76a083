using UnityEngine;

/// <summary>
/// Buys one black-market slot by Id; the reply body carries nothing.
/// </summary>
public class Action1038 : GameAction
{
	private ActionResult actionResult;
	public Action1038()
		: base(1038)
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
