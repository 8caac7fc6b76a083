using UnityEngine;

/// <summary>
/// Reads the diamond packs into Game_Data.shop_diamon, keyed by pack id. isFirst is true when the
/// pack has been bought before, so its first-purchase bonus is spent.
/// </summary>
public class Action1034 : GameAction
{
	private ActionResult actionResult;
	public Action1034()
		: base(1034)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		Game_Data.shop_diamon.Clear();
		int count = reader.getInt();
		for (int i = 0; i < count; i++)
		{
			DiamondShop_Data data = new DiamondShop_Data();
			reader.recordBegin();
			data.id = reader.getInt();
			data.count = reader.getInt();
			data.detail = reader.readString();
			data.cost = reader.getInt();
			data.isFirst = reader.getByte() == 1;
			data.first_reward = reader.getInt();
			reader.recordEnd();
			Game_Data.shop_diamon[data.id] = data;
		}
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
