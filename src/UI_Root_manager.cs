using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start object and the UI root: loads the tables, seeds the game data, logs in to the game
/// server and opens the home screen.
/// Each submenu and popup is a child object named after its enum value, made on first use as the
/// scene holds it (UI_Layout: its script, laid out); the prefabs are registered before the first
/// screen.
/// </summary>
public class UI_Root_manager : MonoBehaviour
{
	static Define.UI_submenu current_ui;

	public bool is_started = false;
	public Dictionary<string, int> loaded_rows = new Dictionary<string, int>();

	// 资源栏
	public Text gold_text;
	public Text exp_text;
	public Text diamond_text;
	public Text faith_text;

	public GameObject blocker;
	// the item grid shared by the warehouse and totem screens
	public GameObject item_element_list;
	public Home_manager home_mngr = new Home_manager();

	Dictionary<Define.UI_submenu, GameObject> submenus = new Dictionary<Define.UI_submenu, GameObject>();
	Dictionary<Define.UI_popmenu, GameObject> popmenus = new Dictionary<Define.UI_popmenu, GameObject>();
	List<GameObject> opened_popmenus = new List<GameObject>();
	float shake_time_left;
	int shake_strength;

	void Awake()
	{
		Define.UI_Root_mngr = this;
		Define.item_element_list = item_element_list;
		UI_Layout.lay_out(this);
	}

	void Start()
	{
		StartCoroutine(start_game());
	}

	IEnumerator start_game()
	{
		UI_Layout.register_prefabs();
		int loading = 0;
		foreach (string name in Base_Data.table_names) {
			string table = name;
			Streaming_Assets_Reader reader = gameObject.AddComponent<Streaming_Assets_Reader>();
			reader.onComplete = (string text) => {
				Base_Data.load_table(table, text);
				// 数据行数 = 非空行 - 表头
				loaded_rows[table] = text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length - 1;
				loading--;
			};
			loading++;
			reader.Load(Application.streamingAssetsPath + "/" + table + ".csv");
		}
		while (loading > 0) {
			yield return null;
		}
		Game_Data.new_game_data();
		// 登录: the status (1104) first, then the role info, the activity data as yueka_manager asks
		// for it, the daily top-up, the festival and the score shop, one after another; the home
		// screen opens when they have answered (or timed out).
		login(1104, status_callback);
		int[] login_actions = { 1128, Define.has_life_card ? ActionIDDefine.Cst_Action1117 : ActionIDDefine.Cst_Action1162, ActionIDDefine.Cst_Action1163, 1153, 1302 };
		foreach (int action in login_actions) {
			while (!Define.has_call_back) {
				yield return null;
			}
			login(action, login_callback);
		}
		while (!Define.has_call_back) {
			yield return null;
		}
		refresh_date();
		switch_to_submenu_and_get_menu_manager<Op_menu_manager>(Define.UI_submenu.Op_Menu);
		is_started = true;
	}

	void login(int action, Action<ActionResult> callback)
	{
		if (!Define.has_call_back) {
			return;
		}
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
		Net.Instance.Send(action, callback, null);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	void login_callback(ActionResult result)
	{
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
	}

	// 1104: the home flags of the reply go to the red dots (the lucky roll's free rolls left, the
	// maintenance time in seconds from now).
	void status_callback(ActionResult result)
	{
		login_callback(result);
		Red_Dot.init();
		Red_Dot.lucky_roll_remain_time = (int)result["REMAIN"];
		Red_Dot.has_sign_in = (bool)result["HASSIGNIN"];
		Red_Dot.has_new_mail = (bool)result["HASNEWMAIL"];
		Red_Dot.has_new_friend = (bool)result["HASNEWFRIEND"];
		Red_Dot.maintain_time = DateTime.Now.AddSeconds((int)result["MAINTAINTIMER"]);
	}

	void Update()
	{
		TimeOutManager.getInstance().tick(Time.deltaTime);
		if (is_started) {
			Field_manager.update_plants();
		}
		if (shake_time_left > 0) {
			shake_time_left -= Time.deltaTime;
			transform.localPosition = shake_time_left > 0 ? new Vector3(UnityEngine.Random.Range(-shake_strength, shake_strength + 1), UnityEngine.Random.Range(-shake_strength, shake_strength + 1), 0) : new Vector3(0, 0, 0);
		}
	}

	public static Define.UI_submenu get_current_ui()
	{
		return current_ui;
	}

	GameObject get_submenu_object(Define.UI_submenu menu)
	{
		if (!submenus.ContainsKey(menu)) {
			submenus[menu] = UI_Layout.make_screen(menu.ToString(), UI_Layout.script_of(menu), transform);
		}
		return submenus[menu];
	}

	GameObject get_popmenu_object(Define.UI_popmenu menu)
	{
		if (!popmenus.ContainsKey(menu)) {
			popmenus[menu] = UI_Layout.make_screen(menu.ToString(), UI_Layout.script_of(menu), transform);
		}
		return popmenus[menu];
	}

	static T get_or_add<T>(GameObject go) where T : Component
	{
		T t = go.GetComponent<T>();
		return t != null ? t : go.AddComponent<T>();
	}

	// The two flags are the scene's transition options (animation, sound); the stand-in has neither.
	public void switch_to_submenu(Define.UI_submenu menu, bool with_anim = true, bool with_sound = true)
	{
		if (submenus.ContainsKey(current_ui)) {
			submenus[current_ui].SetActive(false);
		}
		current_ui = menu;
		get_submenu_object(menu).SetActive(true);
	}

	public T switch_to_submenu_and_get_menu_manager<T>(Define.UI_submenu menu, bool with_anim = true, bool with_sound = true) where T : Component
	{
		T manager = get_or_add<T>(get_submenu_object(menu));
		switch_to_submenu(menu, with_anim, with_sound);
		return manager;
	}

	public T get_current_menu_manager<T>() where T : Component
	{
		return get_submenu_object(current_ui).GetComponent<T>();
	}

	// The flags are the popup's display options (mask, animation, sound); the stand-in has none.
	public T open_popmenu_and_get_manager<T>(Define.UI_popmenu menu, bool with_mask = true, bool with_anim = true, bool with_sound = false) where T : Component
	{
		GameObject go = get_popmenu_object(menu);
		T manager = get_or_add<T>(go);
		open_popmenu(go);
		return manager;
	}

	void open_popmenu(GameObject go)
	{
		opened_popmenus.Remove(go);
		opened_popmenus.Add(go);
		go.SetActive(true);
	}

	public void close_popmenu()
	{
		if (opened_popmenus.Count == 0) {
			return;
		}
		GameObject go = opened_popmenus[opened_popmenus.Count - 1];
		opened_popmenus.RemoveAt(opened_popmenus.Count - 1);
		go.SetActive(false);
	}

	public void close_all_popmenus()
	{
		while (opened_popmenus.Count > 0) {
			close_popmenu();
		}
	}

	// 物品信息弹窗
	// The item popup for the icon's Info_value: materials, items and totems show their details, with
	// the stock count when show_count is set.
	public void show_info(GameObject go, bool show_count = true)
	{
		Info_value info = go.GetComponent<Info_value>();
		Warehouse_item_popmenu popmenu = open_popmenu_and_get_manager<Warehouse_item_popmenu>(Define.UI_popmenu.Warehouse_Item_Popmenu);
		switch (info.class_index) {
			case (int)Define.Item_Category.kMaterial: popmenu.init(Define.Item_class.Materials, info.type_index, show_count); break;
			case (int)Define.Item_Category.kHerb: popmenu.init(Define.Item_class.Use_Items, info.type_index, show_count); break;
			case (int)Define.Item_Category.kTotem: popmenu.init(Define.Item_class.Totems, info.type_index, show_count); break;
		}
	}

	public void add_gold(int value)
	{
		Game_Data.tribe.gold += value;
		refresh_date();
	}

	public void add_exp(int value)
	{
		Game_Data.tribe.exp += value;
		refresh_date();
	}

	public void add_diamond(int value)
	{
		Game_Data.tribe.diamond += value;
		refresh_date();
	}

	public void add_faith(int value)
	{
		Game_Data.tribe.faith += value;
		refresh_date();
	}

	// 刷新资源栏
	public void refresh_date()
	{
		gold_text.text = Game_Data.tribe.gold.ToString();
		exp_text.text = Game_Data.tribe.exp.ToString();
		diamond_text.text = Game_Data.tribe.diamond.ToString();
		faith_text.text = Game_Data.tribe.faith.ToString();
	}

	// 重新拉取角色数据 (1128 writes the role info into Game_Data)
	public void reloading_data()
	{
		if (!Define.has_call_back) {
			return;
		}
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
		Net.Instance.Send(1128, reloading_callback, null);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	void reloading_callback(ActionResult result)
	{
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
		refresh_date();
	}

	public void blocker_on()
	{
		blocker.SetActive(true);
	}

	public void blocker_off()
	{
		blocker.SetActive(false);
	}

	public Zaldevex_Purchase.PurchaseCallBack zaldevex_callback;

	// 支付回调: the store's success, handed to the stored callback on the main thread
	public void ready_to_callback()
	{
		Zaldevex_Purchase.PurchaseCallBack callback = zaldevex_callback;
		MainThread.Post(() => callback(string.Empty));
	}

	public void backto_login()
	{
		Application.LoadLevel("new_game");
	}

	public void shake_ui_screen(float seconds, int strength)
	{
		shake_time_left = seconds;
		shake_strength = strength;
	}

	// 离开PvP: the fight state lives in the battle code; only the time scale is restored here.
	public void switch_to_pve()
	{
		Time.timeScale = 1f;
	}
}
