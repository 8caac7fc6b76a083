/// <summary>
/// The game's base for actions whose reply carries the role info.
/// Role-info layout (the server's is not in the game's code; this plain one is chosen here and
/// the server stand-in writes it in the same order):
///   string HeroName, string tribe name,
///   int tribe level, exp, gold, diamond, faith, boom, skillpoint,
///   int HeadIconId, int TotalSignDay.
/// </summary>
public abstract class BaseAction : GameAction
{
	protected BaseAction(int actionId)
		: base(actionId)
	{
	}

	protected void getRoleInfos(NetReader reader)
	{
		Game_Data.HeroName = reader.readString();
		Game_Data.tribe.name = reader.readString();
		Game_Data.tribe.level = reader.getInt();
		Game_Data.tribe.exp = reader.getInt();
		Game_Data.tribe.gold = reader.getInt();
		Game_Data.tribe.diamond = reader.getInt();
		Game_Data.tribe.faith = reader.getInt();
		Game_Data.tribe.boom = reader.getInt();
		Game_Data.tribe.skillpoint = reader.getInt();
		Game_Data.HeadIconId = reader.getInt();
		Game_Data.TotalSignDay = reader.getInt();
	}
}
