/*
 * Plain hero record: identity, level, the extra stat values, a daily fish-eating count with its
 * last refresh time, and the hero's totems, skills and talents.
 */
using System;
using System.Collections.Generic;

namespace Model.DataModel
{
	/// <summary>
	/// A hero as the server sends it (an arena opponent's line-up).
	/// </summary>
	public class HeroData
	{
		public int RoleId;
		public int HeroId;
		public string HeroName;
		public int HeroType;
		public int Level;
		public int Extra_Armor_Rating;
		public int Extra_Attack_Speed;
		public int Extra_Critical_Chance;
		public int Extra_Evade_Chance;
		public int Extra_Hit_Point;
		public int Extra_Magic_Damage;
		public int Extra_Physical_Damage;
		public int Extra_Spell_Resistance;
		public int TodayEatFishCount;
		public DateTime LastFreashEatFishCountTime;
		/// <summary>
		/// The totem and skill lists start empty so they can be added to at once, while Talent
		/// stays null until it is assigned.
		/// </summary>
		public List<HeroTotemData> HeroTotemDatas = new List<HeroTotemData>();
		public List<HeroSkillData> HeroSkillDatas = new List<HeroSkillData>();
		public List<int> Talent;
	}
}
