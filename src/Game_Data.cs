/*
 * Keeps player state in static fields and provides the helpers that change it. new_game_data seeds
 * a fresh save with resources, stock, heroes, six fields, tasks, river-god rows and gods, then
 * sorts heroes and rebuilds god buffs. Formation edits go through a planning list:
 * copy_to_formation_plan_list fills it, reset_is_for_battle_in_plan_tag mirrors it onto the
 * heroes, and reset_formation_list commits it to the army or arena list. Reward strings from
 * drops, events and tables are parsed here and routed to the warehouse stock or to the UI root
 * manager's add_* methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class Game_Data : MonoBehaviour {

	/// <summary>
	/// Set once by the static constructor to the component it attaches.
	/// </summary>
	public static Game_Data game_data;
	private bool isInited = false;

	public Game_Data() {
	}

	/// <summary>
	/// Runs on first use of any static member. GameObject.Find returns null when no object has that
	/// name, so the object must exist in the scene before Game_Data is first touched.
	/// </summary>
	static Game_Data() {
		GameObject go = GameObject.Find("XXX");
		game_data = go.AddComponent<Game_Data>();
	}

	// 部落信息
	public static Tribe tribe = new Tribe();
	// 成员信息
	public static My_Clan my_clan = new My_Clan();

	// ***************** 仓库属性 *********************//
	public static Stock warehouse_stock = new Stock();
	// 神器数据
	public static Dictionary< int, God > gods = new Dictionary<int, God >();
	/// <summary>
	/// Equipped god slots. Values at or below 0 are empty and reset_god_buffs skips them; the first
	/// slot starts with god 4.
	/// </summary>
	public static List<int> current_gods = new List<int> { 4, -1, -1 };

	//英雄数据
	public static Dictionary<int, Hero> heroes = new Dictionary<int, Hero>();
	/// <summary>
	/// Hero keys in the PvE formation; sort_hero_list lists these first when is_pvp is false.
	/// </summary>
	static public List<int> the_army_hero_index = new List<int> ();
	/// <summary>
	/// Hero keys in the arena formation; sort_hero_list lists these first when is_pvp is true.
	/// </summary>
	static public List<int> the_arena_hero_index = new List<int>();
	static public List<int> the_delete_hero_index = new List<int> ();
	/// <summary>
	/// Owned ids from Define.enable_gods, ordered by reset_god_list.
	/// </summary>
	static public List<int> the_god_index = new List<int>();

	//卖家列表
	public static List<Clan> clan_list = new List<Clan> ();

	//当前游戏状态。
	public static Map_Area current_map_area = new Map_Area(1, 1, 1);

	//钻石购买数据
	public static Dictionary<int, DiamondShop_Data> shop_diamon = new Dictionary<int, DiamondShop_Data>();

	//购买界面数据
	public static Dictionary<int, Shop_Data> shop_data = new Dictionary<int, Shop_Data>();

	//水神数据
	public static Dictionary<int, RiverGodInfo> river_data = new Dictionary<int, RiverGodInfo>();

	//pvp排名数据
	public static Dictionary<int, Pvp_rank_data> pvp_rank_data = new Dictionary<int, Pvp_rank_data>();

	//pvp自己信息
	public static Pvp_Info_data pvp_info_data;

	//pvp 上阵数据
	public static Pvp_Army_Data pvp_army_data;

	//pvp 复仇目标
	public static int pvp_target_id;

	//pvp 复仇目标信息
	public static Dictionary<int, Pvp_target_Data> pvp_target_Data = new Dictionary<int, Pvp_target_Data>();

	///pvp 好友上阵数据
	public static Pvp_Army_Data friend_pve_army_data;

	//请求pvp免费刷新时间
	public static DateTime RequestFreePVPFreashTime = new DateTime();

	//pvp钻石刷新次数
	public static int PVPDiamondFreashCount = 0;

	//双倍奖励时间
	public static DateTime DoubleRewardExpiredTime;

	//服务器时间差
	public static TimeSpan server_time_diff;

	/// <summary>
	/// new_game_data creates six fields, and update_plants visits them by index 0–5.
	/// </summary>
	public static List<Field> fields = new List<Field> ();
	public static List<Field> friend_fields = new List<Field>();

	/// <summary>
	/// One slot per difficulty, indexed by difficulty - 1; new_game_data compares the current
	/// main_index against it.
	/// </summary>
	public static int[] MaxMapLevel = { 1, 0, 0 };

	/// <summary>
	/// Same indexing; new_game_data sets it to 1 or 5 depending on that comparison.
	/// </summary>
	public static int[] MaxMinLevel = { 1, 0, 0 };

	// 难度解锁进度
	public static int[] CurrentUnlockLevel = { 1, 0, 0 };

	public static Festival_Activity festival_activity = new Festival_Activity();

	public static int dedicate_rate = 1;

	public static int FreeGoldFishingCount = 0;

	public static DateTime DiamondFishingTime;

	public static int GoldFishingCost = 0;

	/// <summary>
	/// Number of fields new_game_data puts in kSeed; the rest of the six keep Field's default
	/// state.
	/// </summary>
	public static int FiedUnlockCount = 2;

	public static int HeadIconId = 1;

	public static string HeroName;

	public static int TotalSignDay;

	public static DateTime LastSignInTime;

	public static Dictionary<string, Model.DataModel.FriendsData> friends_list = new Dictionary<string, Model.DataModel.FriendsData>();

	public static Dictionary<int, Model.DataModel.FriendsData> friends_apply_list = new Dictionary<int, Model.DataModel.FriendsData>();

	public static Dictionary<string, Model.DataModel.FriendsData> recommend_friends_list = new Dictionary<string, Model.DataModel.FriendsData>();

	public static string pvp_friend_target_id;

	public static Dictionary<int, Mail_Data> mail_date = new Dictionary<int, Mail_Data>();

	/// <summary>
	/// Keyed by tutorial type.
	/// </summary>
	public static Dictionary<Define.Tutoral_Type, TutoralSData> tutor_data = new Dictionary<Define.Tutoral_Type, TutoralSData>();

	/// <summary>
	/// Keyed by (int)DaliyTaskType, one entry per enum value after new_game_data.
	/// </summary>
	public static Dictionary<int,DaliyTask> daliytask = new Dictionary<int, DaliyTask>();

	/// <summary>
	/// Keyed by (int)ForEverTaskType, with each task's id equal to its key.
	/// </summary>
	public static Dictionary<int,ForeverTask> forevertask = new Dictionary<int, ForeverTask>();

	public static Dictionary<int,int> last_rewarded_level = new Dictionary<int, int>();

	/// <summary>
	/// Keyed by difficulty; values come from save_level_pass.
	/// </summary>
	public static Dictionary<int,int> pass_level = new Dictionary<int, int>();

	public static Dictionary<int, BlackMarketData> shop_blackmarket_data = new Dictionary<int, BlackMarketData>();

	public static DateTime FreashSundryShopTime = new DateTime();

	public static int DailyFreashCount = 0;

	public static List<DailyReward_Data> DayRewardList = new List<DailyReward_Data>();

	public static int DayTotalMoney = 0;

	public static int RechargePayVersion = 0;

	/// <summary>
	/// Rebuilt from scratch by sort_hero_list; a hero's position here becomes its sort_index.
	/// </summary>
	public static List<int> sorted_hero_index = new List<int>();

	/// <summary>
	/// Working formation. reset_formation_list makes this very list object the army or arena list.
	/// </summary>
	public static List<int> planning_formation_hero_index = new List<int>();

	// 神器被动增益
	public static Dictionary<int,float> god_buffs = new Dictionary<int, float> ();

	public static Dictionary<int, Game_Notice> game_notice = new Dictionary<int, Game_Notice>();

	public static DateTime arena_refresh_time;

	public static int remain_ad_count;

	public static int remain_ad_diamond_count;

	public static bool has_got_first_gift = false;

	public static bool has_growth_plan = false;

	public static bool is_life_vip = false;

	public static bool is_month_vip = false;

	public static int totem_forge_rate_bouns = 0;

	public static int offline_reward_bouns = 0;

	public static bool todays_month_vip_reward = false;

	public static bool todays_life_vip_reward = false;

	public static DateTime month_vip_end_time;

	public static DateTime life_vip_end_time;

	public static int activity_login_day;

	public static bool activity_can_login_today;

	/// <summary>
	/// Six entries, all false at start.
	/// </summary>
	public static bool[] danbi_can_reward = new bool[6];

	public static bool[] danbi_has_reward = new bool[6];

	public static int leiji_last_reward_id;

	public static int leiji_finished_count;
	public static int chengzhang_last_reward_id;

	public static int chengzhang_finished_count;
	public static int chengzhang_last_reward_id2;

	public static int chengzhang_finished_count2;
	public static int fuli_last_reward_id;

	public static int fuli_finished_count;

	public static bool is_danbi_on = true;

	public static bool is_leiji_on = true;

	public static bool is_chengzhang_on = true;
	public static bool is_quanmin_on = true;
	public static bool is_score_shop_on = true;
	public static bool is_shilian_on = true;

	//存储当前玩家的神力数值
	public static int god_power = 0;

	//糖
	public static int sugar = 0;

	//盐
	public static int salt = 0;

	// 分享数据
	public static string fb_share = string.Empty;

	public static string fb_image = string.Empty;

	public static string zaldevex_callback_url;

	// 聊天频道key
	public static string chat_key ;

	// 交易所频道key
	public static string channel_world ;

	// 走马灯频道key
	public static string channel_horse_run ;

	// 法坛世界Boss刷新时间
	public static DateTime boss_request_time;

	public static List<List<Item_Pack>> qiri_reward = new List<List<Item_Pack>>();

	public static List<int> meiri_condition = new List<int>();

	public static List<List<Item_Pack>> meiri_reward = new List<List<Item_Pack>>();

	public static List<int> leiji_condition = new List<int>();

	public static List<List<Item_Pack>> leiji_reward = new List<List<Item_Pack>>();

	public static List<int> danbi_condition = new List<int>();

	public static List<List<Item_Pack>> danbi_reward = new List<List<Item_Pack>>();

	// 积分
	public static int seed_score =  0;

	// 上限
	public static int seed_score_limit= 0;

	// 积分商店物品
	public static List<Score_Sales> score_sales = new List<Score_Sales>();

	#region Init / New Game datas
	/// <summary>
	/// Only sets the flag; later calls return at once.
	/// </summary>
	public void init() {
		if (isInited) {
			return;
		}
		isInited = true;
	}

	// 初始化游戏数据
	public static void new_game_data() {
		// Starting resources are written straight to tribe, without the UI add_* methods.
		tribe.gold = 90000;
		tribe.exp = 90000;
		tribe.faith = 30000;
		tribe.diamond = 30000;

		// 初始仓库物品
		for (int i = 1; i < Define.material_count; i++) { 
			warehouse_stock.materials[i] = 100;
		}
		for (int i = 1; i < Define.item_count; i++) { 
			warehouse_stock.items[i] = 10;
		}
		for (int i = 1; i < Define.totem_count; i++) { 
			warehouse_stock.totems[i] = 10;
		}
		for (int i = 1; i < Define.fishes_count; i++) { 
			warehouse_stock.fishes[i] = 0;
		}
		// 创建Hero
		for (int i = 1; i <= 4; i++) { 
			// Heroes get keys 1–4, all type 104 at level 1.
			add_new_hero(i,104,1);
		}
		for (int i = 1; i <= 1 ; i++) { 
			// Only hero 1 joins the army, with three skills set to level 1.
			the_army_hero_index.Add(i);
			heroes[i].is_for_battle = true;
			heroes[i].is_for_battle_in_plan = true;
			heroes[i].skill_level[(int)Define.Skill_Type.kProficient] = 1;
			heroes[i].skill_level[(int)Define.Skill_Type.kDouble] = 1;
			heroes[i].skill_level[(int)Define.Skill_Type.kBenevolent] = 1;
		}
		// Heros初始化完成;

		// 田地初始化
		for (int i = 0; i < 6; i++) {
			Field field = new Field();
			// With FiedUnlockCount = 2, fields 0 and 1 become kSeed and fields 2–5 keep their
			// default state.
			if (i < FiedUnlockCount) {
				field.state = Define.Field_state.kSeed;
			}
			fields.Add(field);
		}

		// 每日任务: none done yet
		foreach (Define.DaliyTaskType type in Enum.GetValues(typeof(Define.DaliyTaskType))) {
			// save_daliytask looks tasks up by this key, so every enum value needs an entry.
			daliytask[(int)type] = new DaliyTask();
		}
		// 永久任务: none done yet
		foreach (Define.ForEverTaskType type in Enum.GetValues(typeof(Define.ForEverTaskType))) {
			// The id repeats the key because save_foevertask matches tasks by id while scanning
			// the values.
			forevertask[(int)type] = new ForeverTask { id = (int)type };
		}
		// 河神任务: row i takes the first task of task table i
		for (int i = 1; i <= 3; i++) {
			river_data[i] = new RiverGodInfo { task_table_id = i, table_task_id = 1, complete_reward_id = 1 };
		}

		// 初始化英雄排序列表
		sort_hero_list();

		// 初始化神器字典
		for (int i = 1; i <= 13; i++) { 
			// Gods 1–13 must exist before reset_god_buffs runs, because current_gods starts with 4
			// and gods[4] is read.
			God god = new God();
			god.type = i;
			god.level = 1;
			gods.Add(i,god);
		}

		// Difficulty d uses slot d-1. If the stored value is not above main_index, it is raised to
		// main_index and MaxMinLevel becomes 1 unless main_index is 1; otherwise MaxMinLevel
		// becomes 5. For example, slot 1 and main_index 1 leave MaxMinLevel alone, while slot 3
		// and main_index 2 set it to 5.
		if (MaxMapLevel[current_map_area.difficulty-1] <= current_map_area.main_index) {
			MaxMapLevel[current_map_area.difficulty-1] = current_map_area.main_index;
			if (current_map_area.main_index == 1) {
				// do nothing
			} else {
				MaxMinLevel[current_map_area.difficulty-1] = 1;
			}
		}
		else {
			MaxMinLevel[current_map_area.difficulty-1] = 5;
		}
		// Runs last, after the gods and equipped slots are in place.
		reset_god_buffs();
	}

	// 重置排序用布局表
	public static void copy_to_formation_plan_list(bool is_pvp=false) {
		if (is_pvp) {
			// A new list is built, so editing the plan leaves the live formation alone until
			// reset_formation_list runs.
			planning_formation_hero_index = new List<int>(the_arena_hero_index);
		} else {
			planning_formation_hero_index = new List<int>(the_army_hero_index);
		}
	}

	public static void add_new_hero(int hero_id,int hero_type=1,int hero_level=1) {
		// Dictionary.Add throws on an existing key, so each hero id must be unused.
		heroes.Add(hero_id,new Hero(hero_type,hero_level));
		// Stored so remove_hero(Hero) and sort_hero_list can map a hero back to its key.
		heroes[hero_id].dictionary_index = hero_id;
	}

	public static void remove_hero(int hero_index) {
		// Only heroes changes; the index lists keep whatever keys they hold.
		heroes.Remove(hero_index);
	}

	public static void remove_hero(Hero hero) {
		heroes.Remove(hero.dictionary_index);
	}

	// 英雄排序
	public static void sort_hero_list(bool is_pvp = false) {
		// first holds loop bounds at the start, then marks where the unplaced heroes begin. Only
		// entries from that position onward get sorted.
		int first = 0;
		sorted_hero_index.Clear();

		// The current formation goes first in its own order, then heroes from the other formation
		// that are not also in this one.
		if (is_pvp) {
			first = the_arena_hero_index.Count;
			for (int j = 0; j < first; j++) {
				sorted_hero_index.Add(the_arena_hero_index[j]);
			}
			first = the_army_hero_index.Count;
			for (int j = 0; j < first; j++) {
				if (heroes[the_army_hero_index[j]].is_for_battle && !heroes[the_army_hero_index[j]].is_for_pvp) {
					sorted_hero_index.Add(the_army_hero_index[j]);
				}
			}
		}
		else {
			first = the_army_hero_index.Count;
			for (int j = 0; j < first; j++) {
				sorted_hero_index.Add(the_army_hero_index[j]);
			}
			first = the_arena_hero_index.Count;
			for (int j = 0; j < first; j++) {
				if (!heroes[the_arena_hero_index[j]].is_for_battle && heroes[the_arena_hero_index[j]].is_for_pvp) {
					sorted_hero_index.Add(the_arena_hero_index[j]);
				}
			}
		}
		first = sorted_hero_index.Count;
		// Heroes in neither formation follow, in dictionary enumeration order before sorting.
		foreach (Hero hero in heroes.Values) {
			if (hero.is_for_pvp || hero.is_for_battle) {
				continue;
			}
			sorted_hero_index.Add(hero.dictionary_index);
		}

		//排序非上阵英雄 冒泡排序
		for (int i = 1; i <= (sorted_hero_index.Count - first); i++) {
			// Bubble sort over the tail only: higher creature sort_index first, and ties go to the
			// higher level. For example, tail entries with (sort_index, level) of (2,5), (7,1),
			// (7,3) end as (7,3), (7,1), (2,5).
			for (int j = first; j < (sorted_hero_index.Count - i); j++) {
				int id_j = Base_Data.creature[heroes[sorted_hero_index[j]].type].sort_index;
				int id_j1 = Base_Data.creature[heroes[sorted_hero_index[j + 1]].type].sort_index;
				if (id_j < id_j1) {
					Common.swap_list_element(ref sorted_hero_index, j, j + 1);
				}else if(id_j == id_j1){
					if(heroes[sorted_hero_index[j]].level < heroes[sorted_hero_index[j + 1]].level){
						Common.swap_list_element(ref sorted_hero_index, j, j + 1);
					}
				}
			}
		}
		// Runs heroes.Count times over sorted_hero_index and writes each hero's position as its
		// sort_index.
		for (int i = 0; i < heroes.Count; i++) {
			heroes[sorted_hero_index[i]].sort_index = i;
		}
	}
	// 重置布局表
	public static void reset_is_for_battle_in_plan_tag() {
		// Clears every plan flag first, so only heroes in planning_formation_hero_index end up
		// flagged.
		foreach (Hero hero in heroes.Values) {
			hero.is_for_battle_in_plan = false;
		}
		foreach (int i in planning_formation_hero_index) {
			heroes[i].is_for_battle_in_plan = true;
		}
	}

	// 将临时布局应用到上阵列表
	// 切换PvP时 请设置 is_pvp = true
	public static void reset_formation_list(bool is_pvp = false) {
		// Locks on the Game_Data type object while the flags and the list reference change.
		lock(typeof(Game_Data)) {
			if (is_pvp) {
				foreach (int i in heroes.Keys) {
					// Every hero's PvP flag is overwritten from its plan flag, so those flags must
					// match the planning list for the two to agree.
					heroes[i].is_for_pvp = heroes[i].is_for_battle_in_plan;
				}
				// Assigns the same list object. Until copy_to_formation_plan_list builds a new
				// one, changes to planning_formation_hero_index also show in the arena list.
				the_arena_hero_index = planning_formation_hero_index;
			} else {
				foreach (int j in heroes.Keys) {
					heroes[j].is_for_battle = heroes[j].is_for_battle_in_plan;
				}
				// The same sharing applies to the army list.
				the_army_hero_index = planning_formation_hero_index;
			}
		}
	}
	// 重新计算神器被动持续提升列表
	public static void reset_god_buffs() {
		// Rebuilt from nothing on each call, so a god that is swapped out leaves no old buff
		// behind.
		god_buffs.Clear();
		foreach (int current_god_id in current_gods) {
			if (current_god_id <= 0) {
				continue;
			}
			God god = gods[current_god_id];
			// Reads the god's passive buff entry at its current level; each effect value is text
			// of the form buffindex_value.
			string[] gbas = Singleton<ResourcesManager>.GetInstance().attackActionDatas[Base_Data.god[god.type].passive_buff][god.level].effectValues;
			foreach (string gba in gbas) {
				string[] gbas_split = gba.Split('_');
				int buff_index = int.Parse(gbas_split[0]);
				// Values for the same index add up: two equipped gods each giving 2_0.05 leave
				// god_buffs[2] at 0.1.
				if (god_buffs.ContainsKey(buff_index)) {
					god_buffs[buff_index] += float.Parse(gbas_split[1]);
				} else {
					god_buffs.Add(buff_index, float.Parse(gbas_split[1]));
				}
			}
		}
	}
	// 按排序值的from大到小的排序
	public static void reset_god_list() {
		// Keeps the Define.enable_gods order for owned gods, then bubble-sorts them by
		// Base_Data.god sort_index, largest first.
		the_god_index.Clear();
		foreach (int god_id in Define.enable_gods) {
			if (gods.ContainsKey(god_id)) {
				the_god_index.Add(god_id);
			}
		}
		for (int i = 1; i < the_god_index.Count; i++) {
			for (int j = 0; j < the_god_index.Count - i; j++) {
				if (Base_Data.god[the_god_index[j]].sort_index < Base_Data.god[the_god_index[j + 1]].sort_index) {
					Common.swap_list_element(ref the_god_index, j, j + 1);
				}
			}
		}
		Common.log("nnnnn:" + the_god_index.Count);
	}

	// 添加从怪物传递过来的掉落物到仓库
	public static void add_drops_to_warehouse() {
		// Handles one queued drop per call; an empty queue changes nothing.
		if (Define.monster_drops.Count <= 0) {
			return;
		}
		add_to_warehouse(Define.monster_drops.Dequeue());
	}

	// 添加到仓库
	static void add_to_warehouse(string atw) {
		if (atw.Length <= 0) {
			return;
		}
		// Format is gold|exp, then one part per drop group as type_index-amount_index-amount. For
		// example, 50|20|T_3-2_5-1, with T a Drop_Type value, adds 50 gold, 20 exp, 2 of entry 3
		// and 1 of entry 5 for that type.
		string[] a_drop = atw.Split('|');
		int gold = int.Parse(a_drop[0]);
		int exp = int.Parse(a_drop[1]);
		Define.UI_Root_mngr.add_gold(gold);
		Define.UI_Root_mngr.add_exp(exp);

		for (int j = 2; j < a_drop.Length; j++) {
			string[] drops = a_drop[j].Split('_');
			// 药草，碎片，元素，图腾
			int type = int.Parse(drops[0]);
			for (int k = 1; k < drops.Length; k++) {
				// Types other than item, material and totem are parsed but add nothing.
				switch(type) { 
				case (int)Define.Drop_Type.kItem: {
						string[] drop = drops[k].Split('-');
						int index = int.Parse(drop[0]);
						int amount = int.Parse(drop[1]);
						// Items go through add_new_item, which handles missing keys; materials and
						// totems are indexed directly.
						add_new_item(index,amount);
						break;
					} 
				case (int)Define.Drop_Type.kMaterial: {
						string[] drop = drops[k].Split('-');
						int index = int.Parse(drop[0]);
						int amount = int.Parse(drop[1]);
						warehouse_stock.materials[index] += amount;
						break;		
					}
				case (int)Define.Drop_Type.kTotem: {
						string[] drop = drops[k].Split('-');
						int index = int.Parse(drop[0]);
						int amount = int.Parse(drop[1]);
						warehouse_stock.totems[index] += amount;
						warehouse_stock.totem_is_new[index] = true;
						Red_Dot.has_new_totem = true;
						break;		
					}
				}
			}
		}
	}

	// 添加活动分数
	public static void add_event_award(string award_string) {
		if (award_string.Length <= 0) {
			return;
		}
		// Each part is type_value or type_index_amount. Types 0–2 add the second field as gold,
		// exp or diamonds. Types 3–6 add the third field (default 1) of entry index to fish,
		// totems, materials or items. For example, 0_500|3_7_2 adds 500 gold and 2 of fish 7;
		// other types are ignored.
		string[] a_drop = award_string.Split('|');

		for (int j = 0; j < a_drop.Length; j++) {
			string[] drops = a_drop[j].Split('_');
			int type = int.Parse(drops[0]);
			int index = int.Parse(drops[1]);
			switch(type) { 
			case 0: {
					Define.UI_Root_mngr.add_gold(index);
					break;
				} 
			case 1: {
					Define.UI_Root_mngr.add_exp(index);
					break;
				}
			case 2: {
					Define.UI_Root_mngr.add_diamond(index);
					break;
				}
			case 3: {
					int amount = 1;
					if (drops.Length > 2) {
						amount = int.Parse(drops[2]);
					}
					warehouse_stock.fishes[index] += amount;
					break;		
				}
			case 4: {
					int amount = 1;
					if (drops.Length > 2) {
						amount = int.Parse(drops[2]);
					}
					warehouse_stock.totems[index] += amount;
					warehouse_stock.totem_is_new[index] = true;
					Red_Dot.has_new_totem = true;
					break;		
				}
			case 5: {
					int amount = 1;
					if (drops.Length > 2) {
						amount = int.Parse(drops[2]);
					}
					warehouse_stock.materials[index] += amount;
					break;		
				}
			case 6: {
					int amount = 1;
					if (drops.Length > 2) {
						amount = int.Parse(drops[2]);
					}
					add_new_item(index,amount);
					break;		
				}
			}
		}
	}

	// 保存日常任务数据
	public static void save_daliytask(Define.DaliyTaskType type, int count=1) {
		int data_index = (int)type;
		// Reading a missing key throws, so the task must exist; new_game_data creates one for each
		// enum value.
		DaliyTask task = daliytask[data_index];
		task.count+=count;
		Common.log(type + "/" + count + "/" + task.count);
	}

	// 保存永久任务数据
	public static void save_foevertask(Define.ForEverTaskType type, int count=1) {
		int data_index = (int)type;
		// Adds count to every task whose id matches; no match changes nothing.
		foreach (ForeverTask task in forevertask.Values){
			if(task.id == data_index){
				task.count+=count;
			}
		}
	}

	// 保存关卡状态
	public static void save_level_pass(int def,int map,int level) {
		// Five levels per map flatten into one number: map 3, level 2 gives 12. The value for
		// difficulty def is overwritten, not kept at its maximum.
		int index = (map - 1)* 5 +level;
		pass_level[def] = index;
	}

	// 添加新药草
	public static void add_new_item(int index, int amount) {
		// New entries are added with the new flag set; existing ones add amount and set the flag
		// again. Either way the item red dot turns on.
		if (warehouse_stock.items.ContainsKey(index)) {
			warehouse_stock.items[index] += amount;
			warehouse_stock.item_is_new[index] = true;
		}else {
			warehouse_stock.items.Add(index,amount);
			warehouse_stock.item_is_new.Add(index,true);
		}
		Red_Dot.has_new_item = true;
	}

	//添加新材料
	public static void add_new_material(int index, int amount) {
		warehouse_stock.materials[index] += amount;
	}

	// 添加新图腾
	public static void add_new_totem(int index, int amount) {
		warehouse_stock.totems[index] += amount;
		warehouse_stock.totem_is_new[index] = true;
		Red_Dot.has_new_totem = true;
	}

	// 添加Fish
	public static void add_new_fish(int index, int amount) {
		warehouse_stock.fishes[index] += amount;
		int fish_quality = Base_Data.fish[index].quality;
		// Only when Define.is_horse_mode is set and quality is above Epic is the localized fish
		// name put into the tip and sent.
		if (Define.is_horse_mode && fish_quality > (int)Define.Quality.Epic) {
			// The key is name_fish_ followed by the index, e.g. name_fish_12.
			string fish_name = Language_manager.get_value(Define.string_type.Ui,string.Format("name_fish_{0:D}",index));
			string final_str = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Tip,"pmd_best_fish",fish_name);
			GameStatsManager.getInstance().SendPmdSmg(final_str);
		}
	}

	public static List<Item_Pack> convert_string_to_item_list(string input_str) {
		List<Item_Pack> ips = new List<Item_Pack>();
		// Each part is type_id_amount. Property rewards ignore the id field, and every case reads
		// the amount from the third field. For example, a Fish part with id 7 and amount 3 gives
		// class kFish, type 7, amount 3.
		string[] input_split = input_str.Split('|');
		foreach (string ia in input_split) {
			Item_Pack ip = new Item_Pack();
			string[] ipss = ia.Split('_');
			switch(int.Parse(ipss[0])) {
			case (int)Define.Reward_Type.Gold: {
					ip.class_index = (int)Define.Item_Category.kProperty;
					ip.type_index = (int)Define.Property_Id.kGold;
					ip.amount = int.Parse(ipss[2]);
					break;
				}
			case (int)Define.Reward_Type.Exp: {
					ip.class_index = (int)Define.Item_Category.kProperty;
					ip.type_index = (int)Define.Property_Id.kExp;
					ip.amount = int.Parse(ipss[2]);
					break;
				}
			case (int)Define.Reward_Type.Diamond: {
					ip.class_index = (int)Define.Item_Category.kProperty;
					// Diamonds map to kLucky and faith to kPurple; add_reward maps these back to
					// add_diamond and add_faith.
					ip.type_index = (int)Define.Property_Id.kLucky;
					ip.amount = int.Parse(ipss[2]);
					break;
				}
			case (int)Define.Reward_Type.Fish: {
					ip.class_index = (int)Define.Item_Category.kFish;
					ip.type_index = int.Parse(ipss[1]);
					ip.amount = int.Parse(ipss[2]);
					break;
				}
			case (int)Define.Reward_Type.Totem: {
					ip.class_index = (int)Define.Item_Category.kTotem;
					ip.type_index = int.Parse(ipss[1]);
					ip.amount = int.Parse(ipss[2]);
					break;
				}
			case (int)Define.Reward_Type.Material: {
					ip.class_index = (int)Define.Item_Category.kMaterial;
					ip.type_index = int.Parse(ipss[1]);
					ip.amount = int.Parse(ipss[2]);
					break;
				}
			case (int)Define.Reward_Type.Item: {
					ip.class_index = (int)Define.Item_Category.kHerb;
					ip.type_index = int.Parse(ipss[1]);
					ip.amount = int.Parse(ipss[2]);
					break;
				}
			case (int)Define.Reward_Type.Faith: {
					ip.class_index = (int)Define.Item_Category.kProperty;
					ip.type_index = (int)Define.Property_Id.kPurple;
					ip.amount = int.Parse(ipss[2]);
					break;
				}
			}
			// A part with an unlisted reward type is still added, holding Item_Pack's default
			// values.
			ips.Add(ip);
		}
		return ips;
	}

	public static void add_reward(List<Item_Pack> ips) {
		foreach (Item_Pack ip in ips) {
			// Mirrors convert_string_to_item_list. Properties go to the UI root manager and the
			// rest to the add_new_* helpers; unknown classes or property ids are skipped.
			switch(ip.class_index) {
			case (int)Define.Item_Category.kProperty: {
					switch (ip.type_index) {
					case (int)Define.Property_Id.kGold: {
							Define.UI_Root_mngr.add_gold(ip.amount);
							break;
						}
					case (int)Define.Property_Id.kExp: {
							Define.UI_Root_mngr.add_exp(ip.amount);
							break;
						}
					case (int)Define.Property_Id.kLucky:{
							Define.UI_Root_mngr.add_diamond(ip.amount);
							break;
						}
					case (int)Define.Property_Id.kPurple: {
							Define.UI_Root_mngr.add_faith(ip.amount);
							break;
						}
					}
				break;
				}
			case (int)Define.Item_Category.kHerb: {
					add_new_item(ip.type_index,ip.amount);
					break;
				}
			case (int)Define.Item_Category.kMaterial: {
					add_new_material(ip.type_index,ip.amount);
					break;
				}
			case (int)Define.Item_Category.kTotem: {
					add_new_totem(ip.type_index,ip.amount);
					break;
				}
			case (int)Define.Item_Category.kFish: {
					add_new_fish(ip.type_index,ip.amount);
					break;
				}
			}
		}
	}
	#endregion
}

/// <summary>
/// Notice record stored in game_notice by int key; date is plain text.
/// </summary>
public struct Game_Notice {
	public int index { get; set; }
	public string title { get; set; }
	public string content { get; set; }
	public string date { get; set; }
}
