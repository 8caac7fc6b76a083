using UnityEngine;

/// <summary>
/// A paid black-market refresh: reads the new slots as 1037 does and counts the refresh, so the
/// caller charges Base_Data.blackmarketfreashData[DailyFreashCount].
/// </summary>
public class Action1084 : GameAction
{
	private ActionResult actionResult;
	public Action1084()
		: base(1084)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		Action1037.read_blackmarket(reader);
		Game_Data.DailyFreashCount++;
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
