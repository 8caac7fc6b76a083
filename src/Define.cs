using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared constants, switches and enums. Fields marked "from 1104" are overwritten by the login
/// reply; the table counts are set by Base_Data.load_table.
/// </summary>
public static class Define
{
	// the start object
	public static UI_Root_manager UI_Root_mngr;

	// table size + 1 (loops run 1..count-1)
	public static int material_count;
	public static int item_count;
	public static int totem_count;
	public static int fishes_count;
	// totem class count + 1, top totem level
	public static int totem_class_count;
	public static int Max_totem_level;

	public static List<int> enable_gods = new List<int>();
	// "gold|exp|T_i-a_i-a|..."
	public static Queue<string> monster_drops = new Queue<string>();
	public static bool is_horse_mode = false;

	// from 1104
	public static int reborn_rate;
	public static int double_rate;
	public static int festival_index;
	public static long hero_gallery;
	public static long god_gallery;
	public static long boss_gallery;
	public static string chat_world_channel_key;
	public static string purchasing_id;
	public static string channel_360;
	public static string channel_uc;
	public static string channel_youku;
	public static string channel_oppo;
	public static string diving_url;
	public static string diving_content;
	public static string zaldevex_sdk_key;
	public static bool is_clan_avaliable;
	public static bool is_diving;
	public static bool is_zaldevex_in_app_normal;
	public static bool is_activity_block = false;
	// [0] unused
	public static List<bool> hero_lockes = new List<bool>() { false };

	// [0..5] diamond pack prices (the danbi tiers), [6] first pack, [7] month card, [8] life card
	public static string[] diamond_price_list = { "6", "30", "68", "128", "328", "648", "6", "30", "98" };
	// the request lock shared by every screen
	public static bool has_call_back = true;
	public static int money_icon_index = 0;
	// [0] month card buy, [1] life card buy, [2] month card daily, [3] life card daily
	public static int[] activity_diamond_list = { 300, 980, 100, 120 };
	public static int[] growing_diamond_list = { 100, 200, 300, 400, 500, 600, 700, 800, 1000 };
	public static string life_card_key = "life_card";
	public static bool has_life_card = false;

	public static bool is_purchasing = false;
	public static bool has_exp_shop = false;
	public static bool right_hand_habit = false;
	public static bool need_diamond_bouns = false;
	public static bool is_igworks_activity = false;

	public static bool active_red_dot_tip = true;
	public static bool has_enroll_data_init = false;
	public static bool has_shop_data_init = false;
	public static bool is_crow_mode = false;
	public static bool is_donkey_mode = false;
	public static bool is_calf_mode = false;
	public static int boss_start = 900;
	public static Age_Type panel_age;
	public static int FARMAER_ID = 101;
	public static string UI_color_str_red = "#ff0000";
	public static GameObject item_element_list;
	public static bool is_console_mode = false;
	public static PVP_Mode pvp_mode;

	public enum Channel_Type
	{
		kNone,
		k360, k4399, kAiBei, kBaidu, kCube, kDIANHUN, kHeroCN, kHeroEN, kKoreaGoogle, kKoreaOneStore,
		kMIStory, kMeiZu, kOPPO, kRALTAFEN, kRel, kSolnoTix, kTencentGesture, kTencentQQStory,
		kTencentWXStory, kTest, kUC, kVIVOStory, kWide, kWideA, kYYBQQStory, kYYBWxStory, kYoku
	}

	public enum string_type { Ui, Tip, Item, Activity, Creature }

	public enum UI_submenu
	{
		Field_Menu, Op_Menu, Shop_menu, ShopJinbi_menu, ShopZuanshi_menu, Manor_Menu, HeadIcon_menu,
		Risk_Menu, friends_menu, Notice_menu, Task_menu, Clan_Main_Menu, Clan_Search_Menu, Qiandao_menu,
		luckyroll_menu, Xinxiang_menu, Xinjian_menu, Resources_Menu, Totem_Menu, Totem_Hecheng_menu,
		Gods_Menu, Heroes_format_menu, Army_Menu, Heroes_Menu, Hero_Information_Menu, Hero_Upgrade_Menu,
		Hero_Evolve_Menu, FarmerEvolve_menu, pvp_main_menu
	}

	public enum UI_popmenu
	{
		Huodong_popmenu, Huodong_popmenu_wide, shangcheng_popmenu, Tip_popmenu, Big_Show_popmenu,
		Setting_Popmenu, chongzhi_popmenu, chongzhi_popmenu_2, Tujian_popmenu, Warehouse_Item_Popmenu,
		ChangeName_popmenu, Change_god_popmenu, Clan_Contribute_popmenu
	}

	public enum IconType { ICON_MATERIAL, ICON_ITEM, ICON_TOTEM, ICON_FISH, ICON_HERO, ICON_SAMLL_HERO, ICON_BOSS }

	public enum Tutoral_Type { Null, FieldTutoral, StartBattleTutoral }

	// indexes of Hero.skill_level
	public enum Skill_Type { kProficient, kDouble, kBenevolent }

	public enum Field_state { kLocked, kWeed, kOpenSpace, kSeed }

	// type numbers of the drop string, the same as Item_Category
	public enum Drop_Type { kMaterial = 2, kItem = 3, kTotem = 4 }

	// type numbers of "type_id_n" reward strings; 7 is a hero in the sign table
	public enum Reward_Type { Gold = 0, Exp = 1, Diamond = 2, Fish = 3, Totem = 4, Material = 5, Item = 6, Faith = 8 }

	public enum Item_Category { kProperty = 1, kMaterial = 2, kHerb = 3, kTotem = 4, kFish = 5 }

	// kLucky is diamond, kPurple is faith
	public enum Property_Id { kGold = 1, kExp = 2, kLucky = 3, kPurple = 4 }

	// fish quality runs 1..5
	public enum Quality { Epic = 4 }

	public enum ActivityReward_Class { kHero = 0, kResource = 1, kMetarial = 2, kItem = 3, kTotem = 4, kFish = 5 }

	public enum PrizeItemType { kGold = 1, kExp = 2, kDiamond = 3, kFaith = 4, kTribeBoom = 5 }

	// keys of Game_Data.daliytask
	public enum DaliyTaskType { kHeroLvUp = 1, kHeroEateFish = 2, kRiverGod = 3 }

	// ForeverTask.id
	public enum ForEverTaskType { kTribeLv = 1, kEateFish = 2, kRiverGod = 3 }

	public enum Item_class { Materials, Use_Items, Totems }

	public enum Attribute_type
	{
		Armor_Rating, Attack_Speed, Critical_Chance, Evade_Chance, Hit_Point, Magic_Damage,
		Physical_Damage, Spell_Resistance
	}

	public enum HerosLevel_Type { }

	public enum PVP_Mode { Arena, Clan, Friend }

	public enum attack_type { der_norm }

	// 1058's win: scissor means lost
	public enum gesture { scissor }

	// the battle panel's age, an index
	public enum Age_Type { kFirst }
}
