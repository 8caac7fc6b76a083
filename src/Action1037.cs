using System;
using UnityEngine;

/// <summary>
/// Reads the black market into Game_Data.shop_blackmarket_data (keyed by slot Id), then the seconds
/// until the next free refresh and the number of paid refreshes made today.
/// </summary>
public class Action1037 : GameAction
{
	private ActionResult actionResult;
	public Action1037()
		: base(1037)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		read_blackmarket(reader);
		Game_Data.FreashSundryShopTime = DateTime.Now.AddSeconds(reader.getDouble());
		Game_Data.DailyFreashCount = reader.getInt();
	}

	// The slots, as 1037 and 1084 send them: count, then {Id, type, subtype, buyType, currentBuyCount, discount}.
	public static void read_blackmarket(NetReader reader)
	{
		Game_Data.shop_blackmarket_data.Clear();
		int count = reader.getInt();
		for (int i = 0; i < count; i++)
		{
			BlackMarketData data = new BlackMarketData();
			reader.recordBegin();
			data.Id = reader.getInt();
			data.type = reader.getInt();
			data.subtype = reader.getInt();
			data.buyType = reader.getInt();
			data.currentBuyCount = reader.getInt();
			data.discount = (float)reader.getDouble();
			reader.recordEnd();
			Game_Data.shop_blackmarket_data[data.Id] = data;
		}
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
