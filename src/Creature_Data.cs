/*
 * Turns one creature-table row into typed fields, finding each column by the position
 * Csv_Data.value_index gives its name, so value_index must hold this table's header before
 * parse_with_string runs.
 */
using System.Collections.Generic;

/// <summary>
/// A creature (hero) type. Attributes holds the 8 base attributes "a|b|..." in Attribute_type
/// order; Upgrade_Cost holds "gold_exp|..." for levels 2..max_level.
/// </summary>
public class Creature_Data : Csv_Data_With_Sort_Index
{
	public int icon_index { get; set; }
	public string name_key { get; set; }
	public int rank { get; set; }
	public int max_level { get; set; }
	public Dictionary<Define.Attribute_type, int> attributes { get; set; }
	public Dictionary<int, Creature_Level> level_data { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split(',');
		index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		sort_index = int.Parse(str_list[Csv_Data.value_index["Sort_Index"]]);
		icon_index = int.Parse(str_list[Csv_Data.value_index["Icon_Index"]]);
		name_key = str_list[Csv_Data.value_index["Name_Key"]];
		rank = int.Parse(str_list[Csv_Data.value_index["Rank"]]);
		max_level = int.Parse(str_list[Csv_Data.value_index["Max_Level"]]);
		List<int> values = String_Tool.prase_to_int_list(str_list[Csv_Data.value_index["Attributes"]], '|');
		attributes = new Dictionary<Define.Attribute_type, int>();
		for (int i = 0; i < values.Count; i++) {
			// The i-th value becomes (Attribute_type)i, so "5|3|..." gives Armor_Rating 5 and
			// Attack_Speed 3.
			attributes.Add((Define.Attribute_type)i, values[i]);
		}
		level_data = new Dictionary<int, Creature_Level>();
		string[] costs = str_list[Csv_Data.value_index["Upgrade_Cost"]].Split('|');
		for (int i = 0; i < costs.Length; i++) {
			string[] cost = costs[i].Split('_');
			Creature_Level level = new Creature_Level();
			level.upgrade_cost = new Resource_Cost();
			level.upgrade_cost.gold = int.Parse(cost[0]);
			level.upgrade_cost.exp = int.Parse(cost[1]);
			// The first cost entry is level 2's, so "100_20|150_30" gives level 2 100 gold and 20
			// exp, and level 3 150 gold and 30 exp; an entry without '_' throws on cost[1].
			level_data.Add(i + 2, level);
		}
	}
}
