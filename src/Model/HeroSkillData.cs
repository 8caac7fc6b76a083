/*
 * Holds a hero skill's index and its level, as two plain integers.
 */
namespace Model.DataModel
{
	public class HeroSkillData
	{
		public int SkillIndex;
		public int Level;
	}
}
