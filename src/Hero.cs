using System.Collections.Generic;

/// <summary>
/// A hero the player owns; type is its Base_Data.creature key.
/// </summary>
public class Hero
{
	// the key in Game_Data.heroes
	public int dictionary_index;
	public int type;
	public int level { get; set; }
	public int sort_index;
	public bool is_for_battle;
	public bool is_for_battle_in_plan;
	public bool is_for_pvp;
	// one per Define.Skill_Type
	public int[] skill_level = new int[3];
	public string name { get; set; }
	public List<int> talents = new List<int>();
	public int eatefish_count { get; set; }
	public int limt_eate_count = 10;
	// gained by eating fish
	public Dictionary<Define.Attribute_type, int> attribute_bouns = new Dictionary<Define.Attribute_type, int>();

	public Hero(int type, int level)
	{
		this.type = type;
		this.level = level;
		for (int i = 0; i < 8; i++) {
			attribute_bouns.Add((Define.Attribute_type)i, 0);
		}
	}

	// the creature's base attributes plus the bonus
	public Dictionary<Define.Attribute_type, int> get_hero_attribute_with_bouns()
	{
		Dictionary<Define.Attribute_type, int> ret = new Dictionary<Define.Attribute_type, int>();
		foreach (KeyValuePair<Define.Attribute_type, int> pair in Base_Data.creature[type].attributes) {
			ret.Add(pair.Key, pair.Value + attribute_bouns[pair.Key]);
		}
		return ret;
	}
}
