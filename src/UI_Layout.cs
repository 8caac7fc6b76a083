using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The view: what Unity's scene and prefabs hold for the scripts, in its plainest form. Each screen
/// object carries the script of its menu id; before it first wakes, its fixed slots (the lists,
/// child objects and components its script indexes or gets) are laid out. The prefabs the code
/// loads by path are registered as templates with the component it takes from them. Counts come
/// from the scripts' own loops and tables; the art is blank placeholders.
/// </summary>
public static class UI_Layout
{
	// Ids not listed have no script in the scripts: they open blank.
	static readonly Dictionary<Define.UI_submenu, Type> submenu_scripts = new Dictionary<Define.UI_submenu, Type>() {
		{ Define.UI_submenu.Field_Menu, typeof(Field_menu_manager) },
		{ Define.UI_submenu.Op_Menu, typeof(Op_menu_manager) },
		{ Define.UI_submenu.Shop_menu, typeof(Shop_menu_manager) },
		{ Define.UI_submenu.ShopJinbi_menu, typeof(ShopJinbi_menu_manager) },
		{ Define.UI_submenu.ShopZuanshi_menu, typeof(ShopZuanshi_menu_manager) },
		{ Define.UI_submenu.Qiandao_menu, typeof(Qiandao_menu_manager) },
		{ Define.UI_submenu.luckyroll_menu, typeof(LuckyRoll_menu_manager) },
		{ Define.UI_submenu.Xinxiang_menu, typeof(Xinxiang_menu_manager) },
		{ Define.UI_submenu.Xinjian_menu, typeof(Xinjian_menu_manager) },
		{ Define.UI_submenu.Resources_Menu, typeof(Resources_menu_manager) },
		{ Define.UI_submenu.Totem_Menu, typeof(Totem_menu_manager) },
		{ Define.UI_submenu.Gods_Menu, typeof(Gods_menu_manager) },
		{ Define.UI_submenu.Heroes_format_menu, typeof(Heros_Format_Menu) },
		{ Define.UI_submenu.Army_Menu, typeof(Army_menu_manager) },
		{ Define.UI_submenu.Heroes_Menu, typeof(Heroes_menu_manager) },
		{ Define.UI_submenu.Hero_Upgrade_Menu, typeof(Hero_upgrade_manager) },
		{ Define.UI_submenu.Hero_Evolve_Menu, typeof(Hero_evolve_manager) },
		{ Define.UI_submenu.FarmerEvolve_menu, typeof(FarmerEvolve_menu_manager) },
	};

	static readonly Dictionary<Define.UI_popmenu, Type> popmenu_scripts = new Dictionary<Define.UI_popmenu, Type>() {
		{ Define.UI_popmenu.Huodong_popmenu, typeof(Huodong_popmenu_manager) },
		{ Define.UI_popmenu.Huodong_popmenu_wide, typeof(Huodong_popmenu_manager) },
		{ Define.UI_popmenu.shangcheng_popmenu, typeof(Shop_popomenu_manager) },
		{ Define.UI_popmenu.Tip_popmenu, typeof(Tip_popmenu) },
		{ Define.UI_popmenu.Big_Show_popmenu, typeof(One_Button_Pop_manager) },
		{ Define.UI_popmenu.Setting_Popmenu, typeof(Setting_Pop_Menu_manager) },
		{ Define.UI_popmenu.chongzhi_popmenu, typeof(ChongZhi_popmenu_manager) },
		{ Define.UI_popmenu.chongzhi_popmenu_2, typeof(ChongZhi_popmenu_manager) },
		{ Define.UI_popmenu.Tujian_popmenu, typeof(Gallery_menu_manager) },
		{ Define.UI_popmenu.Warehouse_Item_Popmenu, typeof(Warehouse_item_popmenu) },
		{ Define.UI_popmenu.ChangeName_popmenu, typeof(ChangeName_popmenu_manager) },
		{ Define.UI_popmenu.Change_god_popmenu, typeof(Change_god_popmenu) },
		{ Define.UI_popmenu.Clan_Contribute_popmenu, typeof(Clan_Contribute_popmenu) },
	};

	public static Type script_of(Define.UI_submenu menu)
	{
		return submenu_scripts.ContainsKey(menu) ? submenu_scripts[menu] : null;
	}

	public static Type script_of(Define.UI_popmenu menu)
	{
		return popmenu_scripts.ContainsKey(menu) ? popmenu_scripts[menu] : null;
	}

	// A screen object as the scene holds it: hidden, with its script (if any) laid out. The panels
	// that no menu id names (river god, eat fish, battle HUD, score shop, phone binding, pvp log,
	// the new-player tabs) are made here too, by whatever shows them.
	public static GameObject make_screen(string name, Type script, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.SetActive(false);
		if (script != null) {
			lay_out(go.AddComponent(script));
		}
		return go;
	}

	// The prefabs the code loads by path, each with the component it takes from the copies.
	public static void register_prefabs()
	{
		reward_row("Prefabs/UI/activity_element_small");
		reward_row("Prefabs/UI/activity_element_large");
		prefab<festival_reward_item>("Prefabs/UI/festival_element");
		prefab<Liberty_Bg>("Prefabs/UI/Activity/activity_bg_1");
		prefab<shop_item>("Prefabs/UI/shop_element");
		score_element score = prefab<score_element>("Prefabs/UI/score_element");
		score.info = score.icon.gameObject.AddComponent<Info_value>();
		prefab<Text_tip>("Prefabs/UI/Tips/TextTip");
		prefab<xinxiang_item>("Prefabs/UI/xinxiang_element");
		prefab<Scroll_list_element_Item>("Prefabs/UI/item_element");
		prefab<Fish_item>("Prefabs/UI/fish_element");
		prefab<UpgeradEffectAnim>("Prefabs/UI/Effect/UpgeradAnim");
		prefab<UIEffectNumAnim>("Prefabs/UI/Effect/UIEffectNum");
		// The hero row starts with its mask and multi-level button hidden.
		heroUpgrade_item hero_row = prefab<heroUpgrade_item>("Prefabs/UI/heroUpgrade_element");
		hero_row.Mask.SetActive(false);
		hero_row.TenAddBtn.SetActive(false);
	}

	static T prefab<T>(string path) where T : Component
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Resources.Register(path, go);
		return go.AddComponent<T>();
	}

	// A reward row: an icon (its Image and Info_value on one object) and an amount for each reward;
	// the code's fixed reward tables grant up to four things a row.
	static void reward_row(string path)
	{
		activity_item_small row = prefab<activity_item_small>(path);
		row.icon_list = children<Image>(row, "icon", 4);
		foreach (Image icon in row.icon_list) {
			row.info_list.Add(icon.gameObject.AddComponent<Info_value>());
		}
		row.amount_list = children<Text>(row, "amount", 4);
	}

	public static void lay_out(Component script)
	{
		if (script is UI_Root_manager) {
			// the scene holds the blocker hidden until blocker_on
			((UI_Root_manager)script).blocker.SetActive(false);
		} else if (script is Op_menu_manager) {
			Op_menu_manager m = (Op_menu_manager)script;
			m.branch_obj = objects(m, "branch", 3);
		} else if (script is Qiandao_menu_manager) {
			qiandao((Qiandao_menu_manager)script);
		} else if (script is Xinjian_menu_manager) {
			Xinjian_menu_manager m = (Xinjian_menu_manager)script;
			m.xinjian_reward_obj.AddComponent<xinjianreward_item>();
			m.xinjian_reward_obj.AddComponent<Info_value>();
		} else if (script is Gods_menu_manager) {
			Gods_menu_manager m = (Gods_menu_manager)script;
			m.god_slot_img_list = children<Image>(m, "god_slot", Game_Data.current_gods.Count);
		} else if (script is Totem_menu_manager) {
			Totem_menu_manager m = (Totem_menu_manager)script;
			m.Scroll_List.AddComponent<Scroll_List_controller>();
			m.in_forge_totem_img_list = children<Image>(m, "forge_slot", 3);
		} else if (script is Resources_menu_manager) {
			((Resources_menu_manager)script).Scroll_List.AddComponent<Scroll_List_controller>();
		} else if (script is Army_menu_manager) {
			Army_menu_manager m = (Army_menu_manager)script;
			m.btn_list = objects(m, "btn", 5);
		} else if (script is Shop_menu_manager) {
			shop((Shop_menu_manager)script);
		} else if (script is ChongZhi_popmenu_manager) {
			diamond_packs(((ChongZhi_popmenu_manager)script).purces);
		} else if (script is Huodong_popmenu_manager) {
			activities((Huodong_popmenu_manager)script);
		} else if (script is Rivergod_menu_manager) {
			rivergod((Rivergod_menu_manager)script);
		} else if (script is EatFish_menu_manager) {
			EatFish_menu_manager m = (EatFish_menu_manager)script;
			m.attribute_value_txt_list = children<Text>(m, "attribute", 8);
			m.attribute_add_value_txt_list = children<Text>(m, "attribute_add", 8);
		} else if (script is Manual_Panel_manager) {
			battle_hud((Manual_Panel_manager)script);
		} else if (script is Xinyang_menu_manager) {
			Xinyang_menu_manager m = (Xinyang_menu_manager)script;
			m.top_togo_light_list = objects(m, "light", 2);
			m.top_togo_dark_list = objects(m, "dark", 2);
		}
	}

	// Six day slots named qiandao_element_1..6 (the sign table's days before the seventh) and the
	// seventh day's three rewards.
	static void qiandao(Qiandao_menu_manager m)
	{
		for (int i = 0; i < Base_Data.sign.Count - 1; i++) {
			GameObject slot = new GameObject("qiandao_element_" + (i + 1));
			slot.transform.SetParent(m.Contaner);
			slot.AddComponent<qiandao_item>();
			m.item_list.Add(slot);
		}
		m.seven_item_list = children<Image>(m.seven_bg, "seven_item", 3);
		m.seven_item_count_list = children<Text>(m.seven_bg, "seven_count", 3);
		m.seven_anim_list = children<UGUISpriteAnimation>(m.seven_bg, "seven_anim", 3);
	}

	// Six slots a shop row (black market, seeds, two item rows) and the six diamond packs.
	static void shop(Shop_menu_manager m)
	{
		foreach (shop_contaner_item row in new shop_contaner_item[] { m.black_market_contaner, m.seed_contaner, m.item1_contaner, m.item2_contaner }) {
			row.item_list = children<shopitem>(row, "item", 6);
			row.item_count_list = children<Text>(row, "count", 6);
		}
		diamond_packs(m.diamond_purchase);
		m.mask_rect.gameObject.AddComponent<ScrollRect>();
	}

	static void diamond_packs(Diamond_purchase m)
	{
		m.btns = objects(m, "btn", 6);
		m.first_purchase_tip = objects(m, "first", 6);
		m.money_img = children<Image>(m, "money", 6);
		m.price_txt = children<Text>(m, "price", 6);
		m.bouns_txt_list = children<Text>(m, "bouns", 6);
	}

	// The growth plan's 27 tiers and the welfare's milestones (17; 16 in the wide popup, whose
	// channels have 16 thresholds), each a claim button and a claimed mark; the festival's cost icon
	// and gift slots, drawn by its icon container.
	static void activities(Huodong_popmenu_manager m)
	{
		int milestones = m.name == Define.UI_popmenu.Huodong_popmenu_wide.ToString() ? 16 : 17;
		m.chengzhang_mngr.btn_list = objects(m.chengzhang_mngr, "btn", 27);
		m.chengzhang_mngr.get_list = objects(m.chengzhang_mngr, "get", 27);
		m.quanmin_mngr.btn_list = objects(m.quanmin_mngr, "btn", milestones);
		m.quanmin_mngr.get_list = objects(m.quanmin_mngr, "get", milestones);
		jieri_manager jieri = m.jieri_mngr;
		jieri.reward_request_img.gameObject.AddComponent<Image>();
		jieri.obj_list.Add(jieri.reward_request_img.gameObject);
		foreach (Image icon in children<Image>(jieri, "gift", 3)) {
			jieri.gift_info.Add(icon.gameObject.AddComponent<Info_value>());
			jieri.obj_list.Add(icon.gameObject);
		}
		jieri.gift_item_amount_txt = children<Text>(jieri, "gift_amount", 3);
	}

	// Three daily tasks of two materials and a fish each, the three bonus fish, and a sprite for
	// each fish quality.
	static void rivergod(Rivergod_menu_manager m)
	{
		for (int i = 0; i < 3; i++) {
			rivergod_item row = child<rivergod_item>(m, "task_" + i);
			row.item_img_list = children<Image>(row, "icon", 3);
			row.count_text_list = children<Text>(row, "count", 3);
			row.info_list = children<Info_value>(row, "info", 3);
			m.item_list.Add(row);
		}
		m.reward_img_list = children<Image>(m, "reward", 3);
		m.reward_text_list = children<Text>(m, "reward_count", 3);
		m.reward_info_list = children<Info_value>(m, "reward_info", 3);
		m.fish_qul_list = sprites("fish_quality", 5);
	}

	// Four beat buttons, three god slots, six spectrum bars; the god sprites by icon index and by
	// type, the backgrounds by age (and the boss ones three after them).
	static void battle_hud(Manual_Panel_manager m)
	{
		int god_icons = 0;
		foreach (int god in Base_Data.god.Keys) {
			god_icons = Math.Max(god_icons, Base_Data.god[god].icon_index + 1);
		}
		int ages = Enum.GetValues(typeof(Define.Age_Type)).Length;
		m.btn_pressed_sprite = sprites("pressed", 4).ToArray();
		m.btn_unpressed_sprite = sprites("unpressed", 4).ToArray();
		m.god_highlight_sprite = sprites("god_high", god_icons).ToArray();
		m.god_lowlight_sprite = sprites("god_low", 1).ToArray();
		m.bg_bottom_sprite = sprites("bg_bottom", ages).ToArray();
		m.bg_up_sprite = sprites("bg_up", ages + 3).ToArray();
		m.pause_sprite = sprites("pause", ages).ToArray();
		m.power_bar_sprite = sprites("power_bar", 2).ToArray();
		m.gods_code_sprite = sprites("code", Base_Data.god.Count).ToArray();
		m.gods_code_cover_sprite = sprites("code_cover", Base_Data.god.Count).ToArray();
		m.god_btn_img_list = children<Image>(m, "god_btn", 3);
		m.god_state_outline_list = children<Outline>(m, "god_outline", 3);
		m.god_effect_obj_list = objects(m, "god_effect", 3);
		m.god_effect_ani_list = children<Animator>(m, "god_effect_ani", 3);
		m.full_bar_effect_obj_list = objects(m, "full_bar", 3);
		m.gods_code_objs = objects(m, "code", 3);
		m.gods_code_imgs = children<Image>(m, "code_img", 3);
		m.gods_code_cover_imgs = children<Image>(m, "code_cover", 3);
		m.gods_code_txts = children<Text>(m, "code_txt", 3);
		m.note_btn_obj_list = objects(m, "note_btn", 4);
		m.note_btn_img_list = children<Image>(m, "note_btn_img", 4);
		m.note_btn_effect_ani_list = children<Animator>(m, "note_btn_ani", 4);
		m.spectrum_list = children<Image>(m, "spectrum", 6);
	}

	static T child<T>(Component parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go.AddComponent<T>();
	}

	static List<T> children<T>(Component parent, string name, int count) where T : Component
	{
		List<T> list = new List<T>();
		for (int i = 0; i < count; i++) {
			list.Add(child<T>(parent, name + "_" + i));
		}
		return list;
	}

	static List<GameObject> objects(Component parent, string name, int count)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			GameObject go = new GameObject(name + "_" + i);
			go.transform.SetParent(parent.transform);
			list.Add(go);
		}
		return list;
	}

	static List<Sprite> sprites(string name, int count)
	{
		List<Sprite> list = new List<Sprite>();
		for (int i = 0; i < count; i++) {
			list.Add(new Sprite { name = name + "_" + i });
		}
		return list;
	}
}
