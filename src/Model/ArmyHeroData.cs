/*
 * Pairs an army hero record id with a hero id, as two plain integer fields.
 */
namespace Model.DataModel
{
	public class ArmyHeroData
	{
		public int ArmyHeroId;
		public int HeroId;
	}
}
