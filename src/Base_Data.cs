/*
 * Turns CSV text into the game's static lookup tables and derives counts in Define from some of
 * them. load_table picks a case by table name. Most cases call fill, which takes rows from
 * read_rows and stores each by its index. The river-god task tables go into a nested dictionary
 * keyed by the digit that ends the name, and the AttackAction rows go into the ResourcesManager
 * singleton by index and level. read_rows rebuilds the shared Csv_Data.value_index from each
 * header before any row parses, so tables must load one at a time.
 */
using System.Collections.Generic;

/// <summary>
/// The CSV tables, each keyed by its rows' index. The start reads StreamingAssets/&lt;name&gt;.csv
/// for every name in table_names and hands the text to load_table.
/// </summary>
public static class Base_Data
{
	/// <summary>
	/// fill assigns by key, so a later row with the same index overwrites an earlier one.
	/// </summary>
	public static Dictionary<int, Creature_Data> creature = new Dictionary<int, Creature_Data>();
	public static Dictionary<int, God_Data> god = new Dictionary<int, God_Data>();
	public static Dictionary<int, Fish_Data> fish = new Dictionary<int, Fish_Data>();
	public static Dictionary<int, Plant_Data> plant = new Dictionary<int, Plant_Data>();
	public static Dictionary<int, Material_Data> material = new Dictionary<int, Material_Data>();
	public static Dictionary<int, Item_Data> item = new Dictionary<int, Item_Data>();
	public static Dictionary<int, Totem_Data> totem = new Dictionary<int, Totem_Data>();
	public static Dictionary<int, Sign_Data> sign = new Dictionary<int, Sign_Data>();
	public static Dictionary<int, BlackMarket_Data> blackmarketData = new Dictionary<int, BlackMarket_Data>();
	public static Dictionary<int, BlackMarketFreash_Data> blackmarketfreashData = new Dictionary<int, BlackMarketFreash_Data>();
	public static Dictionary<int, ConfirmedShop_Data> confirmedshopData = new Dictionary<int, ConfirmedShop_Data>();
	public static Dictionary<int, DiamondShop_Data> diamondshopData = new Dictionary<int, DiamondShop_Data>();
	public static Dictionary<int, TribeLevelUpdate_Data> tribeLevelUpdateData = new Dictionary<int, TribeLevelUpdate_Data>();
	public static Dictionary<int, RiverGodFinishedReward_Data> rivergod_reward_data = new Dictionary<int, RiverGodFinishedReward_Data>();
	// [task table id][task id]
	public static Dictionary<int, Dictionary<int, RiverGodTask_Data>> rivergod_task_data = new Dictionary<int, Dictionary<int, RiverGodTask_Data>>();
	public static Dictionary<int, Skill_Data> skill = new Dictionary<int, Skill_Data>();
	public static Dictionary<int, Talent_Data> talent = new Dictionary<int, Talent_Data>();
	public static Dictionary<int, Terrain_Data> terrain = new Dictionary<int, Terrain_Data>();
	public static Dictionary<int, Map_Area_Data> map_area = new Dictionary<int, Map_Area_Data>();
	public static Dictionary<int, Map_Boss_Data> map_boss = new Dictionary<int, Map_Boss_Data>();
	public static Dictionary<int, Map_Monster_Data> map_monster = new Dictionary<int, Map_Monster_Data>();
	public static Dictionary<int, Monster_Pool_Data> monster_pool = new Dictionary<int, Monster_Pool_Data>();
	public static Dictionary<int, Tutoral_Data> tutoral = new Dictionary<int, Tutoral_Data>();
	public static Dictionary<int, Tutoral_Step_Data> tutoral_step = new Dictionary<int, Tutoral_Step_Data>();
	public static Dictionary<int, TribeUpdate_Data> tribe_update = new Dictionary<int, TribeUpdate_Data>();
	public static Dictionary<int, Riad_Data> riad = new Dictionary<int, Riad_Data>();
	public static Dictionary<int, PvpCost_Data> pvp_cost = new Dictionary<int, PvpCost_Data>();

	/// <summary>
	/// Each name here has a case in load_table; the three RiverGodTask names share one case.
	/// </summary>
	public static string[] table_names = {
		"Creature", "God", "Fish", "Plant", "Material", "Item", "Totem", "Sign", "BlackMarket",
		"BlackMarketFreash", "ConfirmedShop", "DiamondShop", "TribeLevelUpdate", "RiverGodFinishedReward",
		"RiverGodTask1", "RiverGodTask2", "RiverGodTask3", "Skill", "Talent", "Terrain", "Map_Area",
		"Map_Boss", "Map_Monster", "Monster_Pool", "Tutoral", "Tutoral_Step", "TribeUpdate", "Riad",
		"PvpCost", "AttackAction"
	};

	/// <summary>
	/// A name that matches no case changes nothing. Loading a name twice merges rows into the
	/// existing table, since fill never clears it; only the RiverGodTask cases replace their table.
	/// </summary>
	public static void load_table(string name, string csv_text)
	{
		switch (name) {
		case "Creature": fill(creature, csv_text); break;
		case "God": fill(god, csv_text); break;
		case "Fish":
			fill(fish, csv_text);
			// The count is one more than the row count: 12 fish rows give fishes_count 13.
			Define.fishes_count = fish.Count + 1;
			break;
		case "Plant": fill(plant, csv_text); break;
		case "Material":
			fill(material, csv_text);
			Define.material_count = material.Count + 1;
			break;
		case "Item":
			fill(item, csv_text);
			// seeds (501 and up) are not counted: the stock loops run over 1..item_count-1
			Define.item_count = 1;
			// Starting from 1 and adding one per id below 501: ids 1, 2, 3, 501 and 502 give
			// item_count 4.
			foreach (int id in item.Keys) {
				if (id < 501) {
					Define.item_count++;
				}
			}
			break;
		case "Totem":
			fill(totem, csv_text);
			Define.totem_count = totem.Count + 1;
			foreach (Totem_Data data in totem.Values) {
				// Both values only ever rise from what Define already holds, so a reload never
				// lowers them. Classes 0, 1 and 2 give totem_class_count 3.
				if (data.totem_class + 1 > Define.totem_class_count) {
					Define.totem_class_count = data.totem_class + 1;
				}
				if (data.totem_level > Define.Max_totem_level) {
					Define.Max_totem_level = data.totem_level;
				}
			}
			break;
		case "Sign": fill(sign, csv_text); break;
		case "BlackMarket": fill(blackmarketData, csv_text); break;
		case "BlackMarketFreash": fill(blackmarketfreashData, csv_text); break;
		case "ConfirmedShop": fill(confirmedshopData, csv_text); break;
		case "DiamondShop": fill(diamondshopData, csv_text); break;
		case "TribeLevelUpdate": fill(tribeLevelUpdateData, csv_text); break;
		case "RiverGodFinishedReward": fill(rivergod_reward_data, csv_text); break;
		case "RiverGodTask1":
		case "RiverGodTask2":
		case "RiverGodTask3":
			Dictionary<int, RiverGodTask_Data> tasks = new Dictionary<int, RiverGodTask_Data>();
			fill(tasks, csv_text);
			// Cutting off the 12-character prefix leaves the digit, so "RiverGodTask2" is stored
			// under key 2, replacing that key's whole inner table.
			rivergod_task_data[int.Parse(name.Substring("RiverGodTask".Length))] = tasks;
			break;
		case "Skill": fill(skill, csv_text); break;
		case "Talent": fill(talent, csv_text); break;
		case "Terrain": fill(terrain, csv_text); break;
		case "Map_Area": fill(map_area, csv_text); break;
		case "Map_Boss": fill(map_boss, csv_text); break;
		case "Map_Monster": fill(map_monster, csv_text); break;
		case "Monster_Pool": fill(monster_pool, csv_text); break;
		case "Tutoral": fill(tutoral, csv_text); break;
		case "Tutoral_Step": fill(tutoral_step, csv_text); break;
		case "TribeUpdate": fill(tribe_update, csv_text); break;
		case "Riad": fill(riad, csv_text); break;
		case "PvpCost": fill(pvp_cost, csv_text); break;
		case "AttackAction":
			// Rows are grouped by index, then by level. A new index gets an empty inner dictionary
			// first, and a repeated index-level pair keeps the last row.
			Dictionary<int, Dictionary<int, AttackAction_Data>> actions = Singleton<ResourcesManager>.GetInstance().attackActionDatas;
			foreach (AttackAction_Data data in read_rows<AttackAction_Data>(csv_text)) {
				if (!actions.ContainsKey(data.index)) {
					actions.Add(data.index, new Dictionary<int, AttackAction_Data>());
				}
				actions[data.index][data.level] = data;
			}
			break;
		}
	}

	static void fill<T>(Dictionary<int, T> table, string csv_text) where T : Csv_Data, new()
	{
		foreach (T data in read_rows<T>(csv_text)) {
			table[data.index] = data;
		}
	}

	// The header row names the columns; every other non-empty line is one row.
	static List<T> read_rows<T>(string csv_text) where T : Csv_Data, new()
	{
		// Splitting on '\n' and trimming '\r' reads both LF and CRLF text. Empty text still yields
		// one empty header and no rows.
		string[] lines = csv_text.Split('\n');
		string[] head = lines[0].Trim('\r').Split(',');
		// value_index is static and shared by every Csv_Data type, and parse_with_string reads
		// column positions from it. A table's rows must therefore all parse before the next header
		// replaces it. A repeated column name keeps its last position.
		Csv_Data.value_index = new Dictionary<string, int>();
		for (int i = 0; i < head.Length; i++) {
			Csv_Data.value_index[head[i]] = i;
		}
		List<T> rows = new List<T>();
		for (int i = 1; i < lines.Length; i++) {
			string line = lines[i].Trim('\r');
			// This skips blank lines, including the one a trailing newline leaves.
			if (line.Length == 0) {
				continue;
			}
			T data = new T();
			data.parse_with_string(line);
			rows.Add(data);
		}
		return rows;
	}

	/// <summary>
	/// This scans every totem row in the dictionary's enumeration order, and the first row matching
	/// both class and level wins. It returns 0 when no row matches.
	/// </summary>
	public static int get_totem_index_by_class_and_level(int totem_class, int totem_level)
	{
		foreach (Totem_Data data in totem.Values) {
			if (data.totem_class == totem_class && data.totem_level == totem_level) {
				return data.index;
			}
		}
		return 0;
	}

	/// <summary>
	/// Both levels are indexed directly. An unloaded task table or unknown task id throws
	/// KeyNotFoundException rather than returning null.
	/// </summary>
	public static RiverGodTask_Data get_riverdata_by_id(int task_table_id, int table_task_id)
	{
		return rivergod_task_data[task_table_id][table_task_id];
	}

	/// <summary>
	/// This searches linearly for the fish whose sort_index matches and returns that fish's index.
	/// It returns 0 when no fish has that sort index.
	/// </summary>
	public static int get_fish_index_by_sort_index(int sort_index)
	{
		foreach (Fish_Data data in fish.Values) {
			if (data.sort_index == sort_index) {
				return data.index;
			}
		}
		return 0;
	}
}
