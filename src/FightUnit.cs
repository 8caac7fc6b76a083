/// <summary>
/// A unit in battle, as the battle HUD reads it: its hit points and what it is (creature id and
/// level).
/// </summary>
public class FightUnit
{
	public int currentHp;
	public int MaxHP;
	public FightUnitAttribute fightUnitAttribute = new FightUnitAttribute();

	public class FightUnitAttribute
	{
		public int id;
		public int level;
	}
}
