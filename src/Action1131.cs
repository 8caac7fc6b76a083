using UnityEngine;

/// <summary>
/// Reads the player's clan summary into my_clan.
/// </summary>
public class Action1131 : GameAction
{
	private ActionResult actionResult;
	public Action1131()
		: base(1131)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
        string name = reader.readString();
        int level = reader.getInt();
        string applingName = reader.readString();
        // The gold-donation flag; can_join after it is read only to keep the stream aligned.
        int canDonateGold = reader.getInt();
        int can_join = reader.getInt();
		Game_Data.my_clan.clan_name = name;
		Game_Data.my_clan.clan_level = level;
		Game_Data.my_clan.appling_clan_name = applingName;
        // Any value of 1 or more enables contributing gold.
        Game_Data.my_clan.can_contribute_gold = (canDonateGold >= 1);
        // The last field is the count of pending applications used by the red dot.
        Game_Data.my_clan.apply_count_red_dot = reader.getInt();
    }
    public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
