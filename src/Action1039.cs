using UnityEngine;

/// <summary>
/// Buys a diamond pack with no store (Net.NetType.kBuyDiamond); the reply body carries nothing.
/// </summary>
public class Action1039 : GameAction
{
	private ActionResult actionResult;
	public Action1039()
		: base(1039)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("DiamondID", actionParam.Get<int>("DiamondID"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
