using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The home screen and the screens around it (hero level-up, army hub, totem forge, river
/// god, fish feeding, warehouse, battle HUD). The screens are opened as the game opens them, as
/// shipped: the tests lay out nothing.
/// </summary>
public class HomeTests : IDisposable
{
	readonly GameServerStandIn server;
	/// <summary>
	/// Snapshots that Dispose writes back, because hero level-ups and other tests spend or
	/// overwrite these tribe values.
	/// </summary>
	readonly int gold, exp, skillpoint;
	/// <summary>
	/// Per-index copies of the warehouse arrays. Dispose restores them index by index, so only the
	/// first Count entries of each stock list are put back.
	/// </summary>
	readonly List<int> materials, fishes, totems;

	/// <summary>
	/// Boot.Start boots the game only while Define.UI_Root_mngr is null, so every test after the
	/// first reuses the running scene and its leftover state.
	/// </summary>
	public HomeTests()
	{
		Boot.Start();
		server = Server.get();
		server.Clear();
		// Starts with the flag at true, the value that answered() and the RunUntil waits in this
		// class treat as "reply received".
		Define.has_call_back = true;
		gold = Game_Data.tribe.gold;
		exp = Game_Data.tribe.exp;
		skillpoint = Game_Data.tribe.skillpoint;
		// Materials and fishes are copied up to their Define counts. Totems are copied whole by
		// the List constructor.
		materials = copy(Game_Data.warehouse_stock.materials, Define.material_count);
		fishes = copy(Game_Data.warehouse_stock.fishes, Define.fishes_count);
		totems = new List<int>(Game_Data.warehouse_stock.totems);
	}

	public void Dispose()
	{
		Game_Data.tribe.gold = gold;
		Game_Data.tribe.exp = exp;
		Game_Data.tribe.skillpoint = skillpoint;
		for (int i = 0; i < materials.Count; i++)
			Game_Data.warehouse_stock.materials[i] = materials[i];
		for (int i = 0; i < fishes.Count; i++)
			Game_Data.warehouse_stock.fishes[i] = fishes[i];
		for (int i = 0; i < totems.Count; i++)
			Game_Data.warehouse_stock.totems[i] = totems[i];
		// Closing popups first, then switching to Op_Menu and stepping two frames, leaves the home
		// screen current before the next test's constructor runs.
		Define.UI_Root_mngr.close_all_popmenus();
		Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Op_Menu, false, false);
		EngineLoop.Run(2);
		Define.has_call_back = true;
		server.Clear();
	}

	/// <summary>
	/// Reads entries 0 to count-1 through the Stock_List indexer into a new list, so later writes
	/// to the stock do not change the snapshot.
	/// </summary>
	static List<int> copy(Stock_List<int> list, int count)
	{
		List<int> values = new List<int>();
		for (int i = 0; i < count; i++)
			values.Add(list[i]);
		return values;
	}

	// A screen as the game opens it: the UI root makes it as the scene holds it, then shows it.
	static T open_submenu<T>(Define.UI_submenu menu) where T : Component
	{
		T manager = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<T>(menu, false, false);
		// One frame lets the newly shown screen run its first-frame update before the test reads
		// its fields.
		EngineLoop.Run(1);
		return manager;
	}

	static T open_panel<T>() where T : Component
	{
		T manager = Boot.panel<T>();
		EngineLoop.Run(1);
		return manager;
	}

	static void click(GameObject go)
	{
		// Goes through the handler registered with MyButton for that object, as a tap would, then
		// steps one frame so the UI reflects the result.
		MyButton.Get(go).OnPointerClick();
		EngineLoop.Run(1);
	}

	int requests(int action_id)
	{
		// Counts every logged request with this action id since the last Clear. Tests take the
		// count before an action and compare after it to prove nothing was sent.
		return server.Requests.FindAll(r => r.ActionId == action_id).Count;
	}

	// ---- home screen ------------------------------------------------------------------------------

	static void answered()
	{
		// Fails with the network's last error in the message if no reply lands within the RunUntil
		// limit of 30. Tests that fire chained requests call this once per request.
		Assert.True(EngineLoop.RunUntil(() => Define.has_call_back, 30), "no answer: " + Net.Instance.LastError);
		// The extra frame lets screens redraw from the reply's data before assertions run.
		EngineLoop.Run(1);
	}

	[Fact]
	public void Home_screen_shows_the_tribe_and_its_red_dots_and_levels_the_tribe_up_with_1031()
	{
		int level = Game_Data.tribe.level, boom = Game_Data.tribe.boom, lucky = Red_Dot.lucky_roll_remain_time;
		try {
			Game_Data.tribe.level = 1;
			Game_Data.tribe.boom = 250;
			Red_Dot.has_new_mail = true;
			Red_Dot.lucky_roll_remain_time = 0;
			// Switching away to Manor_Menu and back through Boot.home makes the home screen open
			// again, so its first frame reads the changed level, prosperity and red-dot values.
			Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Manor_Menu);
			Op_menu_manager op = Boot.home();
			Assert.Equal("Lv.1", op.tribLv.text);
			Assert.Equal("250/400", op.tribinfo.text);
			// The fill is pinned at 0.5, not 250/400 (0.625), so the bar is not the plain ratio of
			// the numbers in the text.
			Assert.Equal(0.5f, op.tribExp.fillAmount, 3);
			int power = 0;
			foreach (int i in Game_Data.the_army_hero_index)
				power += Common.get_attack_count(Game_Data.heroes[i]);
			Assert.Equal(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Ui, "ui_pve_power", power.ToString()), op.power_txt.text);
			Assert.True(op.mail_tip.activeSelf);
			Assert.Equal(!Red_Dot.has_sign_in, op.sign_in_tip.activeSelf);
			Assert.False(op.lucky_tip.activeSelf);
			// These changes are checked after one frame with no reopen, so the home screen
			// refreshes its red dots while it stays open.
			Red_Dot.has_new_mail = false;
			Red_Dot.lucky_roll_remain_time = 1;
			EngineLoop.Run(1);
			Assert.False(op.mail_tip.activeSelf);
			Assert.True(op.lucky_tip.activeSelf);

			// Prosperity reaches the next level: 1031 goes out, the bar starts on level 2 and the
			// tribe-level forever task counts it.
			ForeverTask task = Game_Data.forevertask[(int)Define.ForEverTaskType.kTribeLv];
			// Taken before the level-up so the task's count can be checked as exactly one higher.
			int done = task.count;
			// An empty reply body is enough: the level, bar text and task count checked below come
			// from no reply field.
			server.SetReply(1031, w => { });
			Game_Data.tribe.boom = 500;
			Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Manor_Menu);
			op = Boot.home();
			answered();
			Assert.NotNull(server.LastRequest(1031));
			Assert.Equal(2, Game_Data.tribe.level);
			Assert.Equal("Lv.2", op.tribLv.text);
			Assert.Equal("500/900", op.tribinfo.text);
			Assert.Equal(done + 1, task.count);
		} finally {
			Game_Data.tribe.level = level;
			Game_Data.tribe.boom = boom;
			Red_Dot.has_new_mail = false;
			Red_Dot.lucky_roll_remain_time = lucky;
		}
	}

	[Fact]
	public void Home_screen_entry_buttons_send_their_actions_and_open_their_screens()
	{
		UI_Root_manager ui = Define.UI_Root_mngr;
		int max_level = Game_Data.MaxMapLevel[0], tribe_level = Game_Data.tribe.level;
		// No festival and no login rewards: the activities popup opens on an empty login tab.
		bool festival = Game_Data.festival_activity.has_festival, in_app = Define.is_zaldevex_in_app_normal;
		Game_Data.festival_activity.has_festival = false;
		Define.is_zaldevex_in_app_normal = false;
		// A copy of the login-reward lists. The finally block appends it back after the Clear,
		// which restores the same entries in the same order.
		List<List<Item_Pack>> qiri = new List<List<Item_Pack>>(Game_Data.qiri_reward);
		Game_Data.qiri_reward.Clear();
		// Both init flags start false here and are set false again in finally, so the shop and
		// related paths begin uninitialized in this test.
		Define.has_enroll_data_init = false;
		Define.has_shop_data_init = false;
		Op_menu_manager op = Boot.home();
		try {
			// Sign-in: 1033 fills the record, then the sign-in screen; later taps go straight there.
			server.SetReply(1033, w => { w.writeInt(3); w.writeString("2026-01-02 10:00:00"); });
			op.switch_to_qiandao_menu();
			answered();
			Assert.Equal(3, Game_Data.TotalSignDay);
			Assert.Equal(new DateTime(2026, 1, 2, 10, 0, 0), Game_Data.LastSignInTime);
			Assert.Equal(Define.UI_submenu.Qiandao_menu, UI_Root_manager.get_current_ui());
			op = Boot.home();
			// The record is already filled, so this tap opens the sign-in screen without a second
			// 1033, and the count stays at 1.
			op.switch_to_qiandao_menu();
			Assert.Equal(1, requests(1033));
			Assert.Equal(Define.UI_submenu.Qiandao_menu, UI_Root_manager.get_current_ui());

			// Shop: locked before stage 4-1; then 1037, 1034 and the shop screen.
			op = Boot.home();
			op.switch_to_shop_menu();
			Assert.Null(server.LastRequest(1037));
			// A MaxMapLevel[0] of 5 clears the lock that the previous tap hit, when no 1037 went
			// out.
			Game_Data.MaxMapLevel[0] = 5;
			server.SetReply(1037, w => { w.writeInt(0); w.writeDouble(3600); w.writeInt(0); });
			server.SetReply(1034, Server.write_1034);
			op.switch_to_shop_menu();
			// Two waits, one for each of the chained 1037 and 1034 requests.
			answered();
			answered();
			Assert.NotNull(server.LastRequest(1037));
			Assert.NotNull(server.LastRequest(1034));
			Assert.Equal(Define.UI_submenu.Shop_menu, UI_Root_manager.get_current_ui());
			// The six entries come from the reply that Server.write_1034 writes.
			Assert.Equal(6, Game_Data.shop_diamon.Count);

			// Recharge: 1034, then the recharge popup (the "_2" one outside the in-app channel).
			op = Boot.home();
			// The shop path already sent a 1034, so the check is against the count plus one rather
			// than an absolute number.
			int sent = requests(1034);
			op.switch_to_chongzhi_menu();
			answered();
			Assert.Equal(sent + 1, requests(1034));
			Assert.True(ui.open_popmenu_and_get_manager<ChongZhi_popmenu_manager>(Define.UI_popmenu.chongzhi_popmenu_2).gameObject.activeSelf);
			ui.close_all_popmenus();

			// Activities: 1120, and 1163 only on the wide channels, then the activities popup.
			server.SetReply(1120, w => { w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
			server.SetReply(1163, w => { w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
			op.switch_to_activity_menu();
			answered();
			Assert.NotNull(server.LastRequest(1120));
			Assert.Null(server.LastRequest(1163));
			Assert.True(ui.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu).gameObject.activeSelf);
			ui.close_all_popmenus();
			// On kWide the same tap also sends 1163. The wait below needs both that request and
			// the returned flag, then opens the wide popup.
			GameSetting.CHANNEL_TYPE = Define.Channel_Type.kWide;
			op.switch_to_activity_menu();
			Assert.True(EngineLoop.RunUntil(() => server.LastRequest(1163) != null && Define.has_call_back, 30));
			EngineLoop.Run(1);
			Assert.True(ui.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu_wide).gameObject.activeSelf);
			GameSetting.CHANNEL_TYPE = Define.Channel_Type.kMIStory;
			ui.close_all_popmenus();

			// Lucky roll: 1129 takes the lock, so a second tap before the reply sends nothing; the
			// reply opens the lucky-roll screen with it.
			server.SetReply(1129, w => { w.writeInt(2); w.writeString("0_0_100|2_0_5"); w.writeInt(50); });
			op.switch_to_luckeyroll_menu();
			// The second tap comes before any frame runs or any reply arrives, so the lock taken
			// by the first tap blocks it and only one 1129 is logged.
			op.switch_to_luckeyroll_menu();
			Assert.Equal(1, requests(1129));
			answered();
			LuckyRoll_menu_manager lucky = ui.get_current_menu_manager<LuckyRoll_menu_manager>();
			Assert.Equal(Define.UI_submenu.luckyroll_menu, UI_Root_manager.get_current_ui());
			Assert.Equal("2", lucky.free_count_text.text);
			Assert.Equal("50", lucky.cost_text.text);
			Assert.Equal("0_0_100|2_0_5", lucky.award_content);

			// Mail: 1051 {PageIndex 1, PageSize 20} fills the mail box, then the mail screen.
			op = Boot.home();
			// Program.records writes two records, and each record's leading int (i + 7) becomes
			// its key in mail_date. Record 1 lands at key 8 with title "title 1" and attach
			// "0_0_100", while record 0 at key 7 has an empty attach.
			server.SetReply(1051, w => Program.records(w, 2, (r, i) => {
				r.writeInt(i + 7); r.writeString("title " + i); r.writeString("text"); r.writeString("GM"); r.writeString("2026-01-01 08:00:00"); r.writeString(i == 0 ? "" : "0_0_100"); r.writeInt(0);
			}));
			op.switch_to_xinxiang_menu();
			answered();
			Assert.Equal("1", server.LastRequest(1051).Params["PageIndex"]);
			Assert.Equal("20", server.LastRequest(1051).Params["PageSize"]);
			Assert.Equal("title 1", Game_Data.mail_date[8].title);
			Assert.Equal("0_0_100", Game_Data.mail_date[8].attach);
			Assert.Equal(Define.UI_submenu.Xinxiang_menu, UI_Root_manager.get_current_ui());

			// Clan: closed below tribe level 8; then 1131, and 1133 (no clan: search) or 1143 (main).
			op = Boot.home();
			// At tribe level 7 the tap is refused before any request, so LastRequest(1131) stays
			// null.
			Game_Data.tribe.level = 7;
			op.switch_to_gonghui_menu();
			Assert.Null(server.LastRequest(1131));
			Game_Data.tribe.level = 8;
			// A 1131 reply with an empty first string sends the game to 1133 and the clan search
			// screen.
			server.SetReply(1131, w => { w.writeString(""); w.writeInt(0); w.writeString(""); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
			server.SetReply(1133, w => w.writeInt(0));
			op.switch_to_gonghui_menu();
			answered();
			answered();
			Assert.NotNull(server.LastRequest(1133));
			Assert.Equal(Define.UI_submenu.Clan_Search_Menu, UI_Root_manager.get_current_ui());
			op = Boot.home();
			// The same reply with a name in the first string sends it to 1143 and the clan main
			// screen instead.
			server.SetReply(1131, w => { w.writeString("Wolves"); w.writeInt(2); w.writeString(""); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
			server.SetReply(1143, w => { w.writeString("Wolves"); w.writeInt(2); w.writeString("des"); w.writeInt(30); w.writeString("boss"); w.writeInt(0); w.writeInt(1); w.writeInt(0); w.writeInt(0); });
			op.switch_to_gonghui_menu();
			answered();
			answered();
			Assert.NotNull(server.LastRequest(1143));
			Assert.Equal(Define.UI_submenu.Clan_Main_Menu, UI_Root_manager.get_current_ui());
		} finally {
			GameSetting.CHANNEL_TYPE = Define.Channel_Type.kMIStory;
			Game_Data.MaxMapLevel[0] = max_level;
			Game_Data.tribe.level = tribe_level;
			Game_Data.festival_activity.has_festival = festival;
			Define.is_zaldevex_in_app_normal = in_app;
			Game_Data.qiri_reward.AddRange(qiri);
			// Cleared because the named 1131 reply is what led the game down the clan-main path.
			Game_Data.my_clan.clan_name = string.Empty;
			Define.has_enroll_data_init = false;
			Define.has_shop_data_init = false;
			Game_Data.mail_date.Clear();
		}
	}

	// ---- hero level-up row -----------------------------------------------------------------------

	[Fact]
	public void Hero_row_shows_level_cost_and_attack_and_levels_up_once_and_several_times()
	{
		// Hero 9 exists only for this test, and the finally block removes it.
		Game_Data.add_new_hero(9, 102, 1);
		try {
			Hero hero = Game_Data.heroes[9];
			Game_Data.tribe.gold = 1000;
			Game_Data.tribe.exp = 1000;
			Game_Data.tribe.skillpoint = 0;
			Hero_upgrade_manager screen = open_submenu<Hero_upgrade_manager>(Define.UI_submenu.Hero_Upgrade_Menu);
			heroUpgrade_item row = Array.Find(screen.GetComponentsInChildren<heroUpgrade_item>(), r => r.hero_id == 9);
			Assert.Equal("Lv.1", row.levelText.text);
			// Costs from level 1: 200 gold and 100 exp. With 1000 of each, one level leaves 800
			// gold and 900 exp.
			Assert.Equal("200", row.GodAddText.text);
			Assert.Equal("100", row.ExpText.text);
			Assert.Equal(Common.get_attack_count(hero).ToString(), row.AttackText.text);
			// The screen total is parsed so the check after the level-up can require it to grow by
			// exactly this hero's attack gain.
			int total = int.Parse(screen.attack_text.text);

			// One level: 1010 {HeroId, Count=1}; the reply's MSG is the new skill-point total.
			server.SetReply(1010, w => w.writeString("3"));
			int attack_before = Common.get_attack_count(hero);
			click(row.upBtn);
			EngineLoop.RunUntil(() => Define.has_call_back, 10);
			Assert.Equal("9", server.LastRequest(1010).Params["HeroId"]);
			Assert.Equal("1", server.LastRequest(1010).Params["Count"]);
			Assert.Equal(2, hero.level);
			Assert.Equal("Lv.2", row.levelText.text);
			Assert.Equal(800, Game_Data.tribe.gold);
			Assert.Equal(900, Game_Data.tribe.exp);
			Assert.Equal(3, Game_Data.tribe.skillpoint);
			// The new total is the old one plus this hero's attack change; the other heroes'
			// attack is unchanged.
			Assert.Equal((total + Common.get_attack_count(hero) - attack_before).ToString(), screen.attack_text.text);

			// Several levels: gold 800 pays for levels 3 and 4 (300 + 400), so "+2".
			Assert.Equal("+2", row.TenAddText.text);
			click(row.TenAddBtn);
			EngineLoop.RunUntil(() => Define.has_call_back, 10);
			Assert.Equal("2", server.LastRequest(1010).Params["Count"]);
			Assert.Equal(4, hero.level);
			Assert.Equal(100, Game_Data.tribe.gold);
			// Two levels cost 700 gold (800 to 100) and 350 exp (900 to 550).
			Assert.Equal(550, Game_Data.tribe.exp);
			// The "+N" shows the levels just gained, not the next affordable count (0 now).
			UIEffectNumAnim[] nums = row.NumAnimParent.GetComponentsInChildren<UIEffectNumAnim>();
			// The newest animated number is taken as the last UIEffectNumAnim among
			// NumAnimParent's children.
			Assert.Equal("+2", nums[nums.Length - 1].num_text.text);

			// Too little gold for level 5 (500): the cost shows red, the mask blocks the button and
			// no request goes out.
			Assert.Equal("<color=#ff0000>500</color>", row.GodAddText.text);
			Assert.True(row.Mask.activeSelf);
			// Count taken before both taps. Neither the single nor the multi-level button may add
			// a 1010 while the mask is up.
			int sent = requests(1010);
			click(row.upBtn);
			click(row.TenAddBtn);
			EngineLoop.Run(2);
			Assert.Equal(sent, requests(1010));
			Assert.Equal(4, hero.level);
		} finally {
			Game_Data.remove_hero(9);
		}
	}

	[Fact]
	public void Starting_hero_row_shows_its_cost_and_with_too_little_gold_shows_it_red_masked_and_sends_nothing()
	{
		Hero hero = Game_Data.heroes[2];	// type 104 (rank 4), level 1
		Game_Data.tribe.gold = 1000;
		Game_Data.tribe.exp = 1000;
		Hero_upgrade_manager screen = open_submenu<Hero_upgrade_manager>(Define.UI_submenu.Hero_Upgrade_Menu);
		heroUpgrade_item row = Array.Find(screen.GetComponentsInChildren<heroUpgrade_item>(), r => r.hero_id == 2);
		// A level-1 starting hero costs 200 gold and 100 exp, the same as the hero added in the
		// previous test.
		Assert.Equal("200", row.GodAddText.text);
		Assert.Equal("100", row.ExpText.text);
		Assert.False(row.Mask.activeSelf);

		Game_Data.tribe.gold = 100;
		// Going home and reopening redraws the rows. The row found before still gets the new text,
		// so the screen reuses its row objects.
		Boot.home();
		open_submenu<Hero_upgrade_manager>(Define.UI_submenu.Hero_Upgrade_Menu);
		Assert.Equal("<color=" + Define.UI_color_str_red + ">200</color>", row.GodAddText.text);
		Assert.True(row.Mask.activeSelf);
		click(row.upBtn);
		EngineLoop.Run(2);
		// The constructor cleared the log, so any 1010 here would come from this tap.
		Assert.Null(server.LastRequest(1010));
		Assert.Equal(1, hero.level);
	}

	// ---- army hub ---------------------------------------------------------------------------------

	[Fact]
	public void Army_hub_plans_the_formation_and_opens_its_screens()
	{
		int max_level = Game_Data.MaxMapLevel[0];
		Game_Data.MaxMapLevel[0] = 5;
		try {
			UI_Root_manager ui = Define.UI_Root_mngr;
			Army_menu_manager army = open_submenu<Army_menu_manager>(Define.UI_submenu.Army_Menu);

			// Emptied so the check below proves the formation button copies the current army into
			// the plan.
			Game_Data.planning_formation_hero_index = new List<int>();
			click(army.btn_list[1]);
			Assert.Equal(Game_Data.the_army_hero_index, Game_Data.planning_formation_hero_index);
			Assert.Equal(Define.UI_submenu.Heroes_format_menu, UI_Root_manager.get_current_ui());
			Heros_Format_Menu format = ui.get_current_menu_manager<Heros_Format_Menu>();
			Assert.False(format.is_pvp);
			// to_menu is where the formation screen returns; after its confirm, the next test sees
			// Army_Menu come back.
			Assert.Equal(Define.UI_submenu.Army_Menu, format.to_menu);

			// Each hub button is tapped from a freshly shown hub, because the previous tap
			// switched screens.
			ui.switch_to_submenu(Define.UI_submenu.Army_Menu);
			click(army.btn_list[2]);
			Assert.Equal(Define.UI_submenu.Heroes_Menu, UI_Root_manager.get_current_ui());
			Assert.Equal(Define.UI_submenu.Hero_Information_Menu, ui.get_current_menu_manager<Heroes_menu_manager>().to_menu);

			ui.switch_to_submenu(Define.UI_submenu.Army_Menu);
			click(army.btn_list[0]);
			Gallery_menu_manager gallery = ui.open_popmenu_and_get_manager<Gallery_menu_manager>(Define.UI_popmenu.Tujian_popmenu);
			Assert.True(gallery.gameObject.activeSelf);
			Assert.Equal(1f, gallery.transform.localScale.x);

			// Tapped with the gallery popup still open; Gods_Menu still becomes the current
			// screen.
			click(army.btn_list[3]);
			Assert.Equal(Define.UI_submenu.Gods_Menu, UI_Root_manager.get_current_ui());
			ui.switch_to_submenu(Define.UI_submenu.Army_Menu);
			click(army.btn_list[4]);
			Assert.Equal(Define.UI_submenu.Totem_Hecheng_menu, UI_Root_manager.get_current_ui());
		} finally {
			Game_Data.MaxMapLevel[0] = max_level;
		}
	}

	[Fact]
	public void Formation_screen_takes_a_hero_in_and_one_out_and_its_confirm_makes_that_the_army()
	{
		List<int> army = new List<int>(Game_Data.the_army_hero_index);
		int out_id = army[0];
		// Picks the first hero not in the army. List.Find returns 0 if every hero is already in
		// it.
		int in_id = new List<int>(Game_Data.heroes.Keys).Find(id => !army.Contains(id));
		click(open_submenu<Army_menu_manager>(Define.UI_submenu.Army_Menu).btn_list[1]);
		Heros_Format_Menu format = Define.UI_Root_mngr.get_current_menu_manager<Heros_Format_Menu>();
		try {
			format.hero_Onclick(in_id);
			format.hero_Onclick(out_id);
			Assert.True(Game_Data.heroes[in_id].is_for_battle_in_plan);
			Assert.False(Game_Data.heroes[out_id].is_for_battle_in_plan);
			// After the two taps, only the plan flags have changed.
			Assert.Equal(army, Game_Data.the_army_hero_index);	// only a plan until the confirm

			format.confirm_Onclick();
			Assert.Contains(in_id, Game_Data.the_army_hero_index);
			Assert.DoesNotContain(out_id, Game_Data.the_army_hero_index);
			Assert.True(Game_Data.heroes[in_id].is_for_battle);
			Assert.False(Game_Data.heroes[out_id].is_for_battle);
			Assert.Equal(Define.UI_submenu.Army_Menu, UI_Root_manager.get_current_ui());
		} finally {
			// Restores the plan list, clears the plan tags and rebuilds the formation list,
			// undoing both the plan and the confirmed army.
			Game_Data.planning_formation_hero_index = army;
			Game_Data.reset_is_for_battle_in_plan_tag();
			Game_Data.reset_formation_list();
		}
	}

	// ---- totem forge ------------------------------------------------------------------------------

	// The forge as the warehouse's button opens it.
	static Totem_menu_manager open_totem_forge()
	{
		// Opens the forge through the warehouse button's handler rather than switching to it
		// directly.
		open_submenu<Resources_menu_manager>(Define.UI_submenu.Resources_Menu).switch_to_totem_menu();
		EngineLoop.Run(1);
		return Define.UI_Root_mngr.get_current_menu_manager<Totem_menu_manager>();
	}

	static void click_totem_cell(int totem_key)
	{
		// Searches the shared cell pool for the first shown, non-blank cell with this item index.
		// It throws with the key when no such cell is visible.
		Scroll_list_element_container pool = Define.item_element_container;
		for (int i = 0; i < pool.element_list.Count; i++) {
			if (pool.element_list[i].activeSelf && !pool.item_element_ctl[i].is_element_blank() && pool.item_element_ctl[i].get_item_index() == totem_key) {
				click(pool.element_list[i]);
				return;
			}
		}
		throw new Exception("no cell for totem " + totem_key);
	}

	[Fact]
	public void Totem_forge_makes_one_of_the_next_level_from_three_and_refuses_fewer()
	{
		// Clears totem stock from index 1 up, so only the two stacks set below appear. Index 0 is
		// left as it is.
		for (int i = 1; i < Define.totem_count; i++)
			Game_Data.warehouse_stock.totems[i] = 0;
		Game_Data.warehouse_stock.totems[1] = 3;	// class 1, level 1
		Game_Data.warehouse_stock.totems[4] = 2;	// class 2, level 1
		Totem_menu_manager forge = open_totem_forge();
		// Twenty frames let the scroll list fill its cells before the taps.
		EngineLoop.Run(20);

		// Each tap on the same cell puts one more of totem 1 into the forge. The accept button
		// appears only at the third.
		click_totem_cell(1);
		click_totem_cell(1);
		Assert.False(forge.btn_accept_obj.activeSelf);
		Assert.True(forge.btn_accept_block_obj.activeSelf);
		click_totem_cell(1);
		Assert.True(forge.btn_accept_obj.activeSelf);
		Assert.Equal("ICON_TOTEM_" + Base_Data.totem[2].icon_index, forge.forge_out_totem_img.sprite.name);

		forge.accept_and_begin_to_forge();
		// Forging consumes all three of totem 1 (3 to 0) and adds one of totem 2 (0 to 1), while
		// totem 4's two stay.
		Assert.Equal(0, Game_Data.warehouse_stock.totems[1]);
		Assert.Equal(1, Game_Data.warehouse_stock.totems[2]);
		Assert.Equal(2, Game_Data.warehouse_stock.totems[4]);

		// Only two of class 2: the forge stays blocked and the output blank.
		EngineLoop.Run(20);
		click_totem_cell(4);
		click_totem_cell(4);
		Assert.False(forge.btn_accept_obj.activeSelf);
		Assert.True(forge.btn_accept_block_obj.activeSelf);
		Assert.Equal("item_blank", forge.forge_out_totem_img.sprite.name);
	}

	// ---- river-god trade --------------------------------------------------------------------------

	[Fact]
	public void River_god_trades_materials_for_fish_and_pays_the_daily_bonus()
	{
		// The RiverGodInfo objects for tables 1 to 3 are kept so the finally block can clear their
		// reward flags.
		List<RiverGodInfo> infos = new List<RiverGodInfo>();
		for (int i = 1; i <= 3; i++)
			infos.Add(Game_Data.river_data[i]);
		try {
			// Every material is 100 except material 4 at 2. Table 3's trade needs 3 of material 4,
			// so its row shows 2/3 in red and is masked.
			for (int i = 1; i < Define.material_count; i++)
				Game_Data.warehouse_stock.materials[i] = 100;
			Game_Data.warehouse_stock.materials[4] = 2;
			for (int i = 1; i < Define.fishes_count; i++)
				Game_Data.warehouse_stock.fishes[i] = 0;
			Rivergod_menu_manager river = open_panel<Rivergod_menu_manager>();

			// Task 1 of tables 1..3: "1_5|2_3" for fish 1 x1, "2_5|3_3" for 1 x2, "3_5|4_3" for 1 x3.
			rivergod_item row1 = river.item_list[0];
			Assert.Equal("5/5", row1.count_text_list[0].text);
			Assert.Equal("3/3", row1.count_text_list[1].text);
			Assert.Equal("x1", row1.count_text_list[2].text);
			Assert.False(row1.mask.activeSelf);
			Assert.Equal("<color=#ff0000>2</color>/3", river.item_list[2].count_text_list[1].text);
			Assert.True(river.item_list[2].mask.activeSelf);
			// The bonus button stays masked until all three trades are done.
			Assert.True(river.btn_mask.activeSelf);

			server.SetReply(Net.NetType.kGetRiverGodTaskReward, w => w.writeString("1_1"));
			river.item_btn_click(0);
			river.item_btn_click(1);	// before the reply: the pending trade stays task 1's
			EngineLoop.RunUntil(() => Define.has_call_back, 10);
			Assert.Equal("1", server.LastRequest(1059).Params["No"]);
			// Trading table 1 costs 5 of material 1 (100 to 95) and 3 of material 2 (100 to 97).
			Assert.Equal(95, Game_Data.warehouse_stock.materials[1]);
			Assert.Equal(97, Game_Data.warehouse_stock.materials[2]);
			Assert.Equal(1, Game_Data.warehouse_stock.fishes[1]);
			Assert.True(Game_Data.river_data[1].isRewwarded);
			Assert.True(row1.okObj.activeSelf);
			Assert.False(row1.Btn.activeSelf);

			// All three traded: the bonus opens; it pays reward 1 ("1_3|2_2|3_1") and the countdown shows.
			Game_Data.warehouse_stock.materials[4] = 100;
			river.item_btn_click(1);
			EngineLoop.RunUntil(() => Define.has_call_back, 10);
			river.item_btn_click(2);
			EngineLoop.RunUntil(() => Define.has_call_back, 10);
			Assert.False(river.btn_mask.activeSelf);
			int fish1 = Game_Data.warehouse_stock.fishes[1];
			server.SetReply(Net.NetType.kGetRiverGodTaskExtReward, w => { });
			river.reward_onClick();
			EngineLoop.RunUntil(() => Define.has_call_back, 10);
			Assert.NotNull(server.LastRequest(1060));
			Assert.Equal(fish1 + 3, Game_Data.warehouse_stock.fishes[1]);
			Assert.Equal(2, Game_Data.warehouse_stock.fishes[2]);
			Assert.Equal(1, Game_Data.warehouse_stock.fishes[3]);
			Assert.True(Game_Data.river_data[3].IsRewardToday);
			// One frame lets the countdown text appear after the bonus flag is set.
			EngineLoop.Run(1);
			Assert.True(river.TimeText.gameObject.activeSelf);
			Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d$"), river.TimeText.text);
		} finally {
			foreach (RiverGodInfo info in infos) {
				info.isRewwarded = false;
				info.IsRewardToday = false;
			}
		}
	}

	// ---- fish feeding -----------------------------------------------------------------------------

	[Fact]
	public void Fish_list_comes_from_the_stock_and_a_fed_fish_raises_the_hero_within_the_daily_limit()
	{
		Hero hero = Game_Data.heroes[1];
		for (int i = 1; i < Define.fishes_count; i++)
			Game_Data.warehouse_stock.fishes[i] = 0;
		Game_Data.warehouse_stock.fishes[1] = 2;	// quality 1: not listed
		Game_Data.warehouse_stock.fishes[2] = 1;	// sort 1
		Game_Data.warehouse_stock.fishes[3] = 2;	// sort 2
		// Kept so the finally block can undo the attack-speed bonus the feeding adds.
		int speed = hero.attribute_bouns[Define.Attribute_type.Attack_Speed];
		try {
			EatFish_menu_manager menu = open_panel<EatFish_menu_manager>();
			// Ten frames let the panel finish building before init binds it to hero 1.
			EngineLoop.Run(10);
			menu.init(hero);

			// The cells hold the fish ids in sort order: perch (2), then pike (3).
			List<Fish_item> cells = new List<Fish_item>(menu.GetComponentsInChildren<Fish_item>());
			// Cells with Id 0 are empty padding, so only cells with a positive Id hold fish.
			List<Fish_item> fish_cells = cells.FindAll(c => c.Id > 0);
			Assert.Equal(new[] { 2, 3 }, fish_cells.ConvertAll(c => c.Id).ToArray());
			Assert.Equal("1", fish_cells[0].countText.text);
			Assert.Equal("ICON_FISH_" + Base_Data.fish[2].icon_index, fish_cells[0].img.sprite.name);
			// The counter starts at 0 of a daily limit of 10.
			Assert.Equal("0/10", menu.hero_eatefishText.text);
			Assert.Equal("<color=#00ff00ff>+1</color>", menu.attribute_add_value_txt_list[(int)Define.Attribute_type.Attack_Speed].text);

			server.SetReply(1056, w => { });
			menu.Fish_Use_OnClick();
			MyButton.Get(fish_cells[1].gameObject).OnPointerClick();	// before the reply: the fed fish stays the perch
			EngineLoop.RunUntil(() => Define.has_call_back, 10);
			// The request carries the perch's id 2 and hero 1's id. After the reply, the perch
			// count goes from 1 to 0 and attack speed rises by 1.
			Assert.Equal("2", server.LastRequest(1056).Params["ID"]);
			Assert.Equal("1", server.LastRequest(1056).Params["HeroId"]);
			Assert.Equal(1, hero.eatefish_count);
			Assert.Equal("1/10", menu.hero_eatefishText.text);
			Assert.Equal(speed + 1, hero.attribute_bouns[Define.Attribute_type.Attack_Speed]);
			Assert.Equal(0, Game_Data.warehouse_stock.fishes[2]);

			// At the daily limit nothing is sent.
			hero.eatefish_count = hero.limt_eate_count;
			int sent = requests(1056);
			menu.Fish_Use_OnClick();
			EngineLoop.Run(2);
			Assert.Equal(sent, requests(1056));
			// Common.last_tip holds the most recent tip, here the refusal text.
			Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "disable_eat_fish"), Common.last_tip);
		} finally {
			hero.eatefish_count = 0;
			hero.attribute_bouns[Define.Attribute_type.Attack_Speed] = speed;
		}
	}

	// ---- warehouse --------------------------------------------------------------------------------

	static List<Scroll_list_element_Item> filled_cells()
	{
		// Same filter as click_totem_cell without the key match: shown, non-blank cells in pool
		// order.
		Scroll_list_element_container pool = Define.item_element_container;
		List<Scroll_list_element_Item> cells = new List<Scroll_list_element_Item>();
		for (int i = 0; i < pool.element_list.Count; i++)
			if (pool.element_list[i].activeSelf && !pool.item_element_ctl[i].is_element_blank())
				cells.Add(pool.item_element_ctl[i]);
		return cells;
	}

	[Fact]
	public void Warehouse_tabs_list_the_stock_and_a_cell_opens_its_details()
	{
		// Materials 1 and up get 7 each, except material 3 at 0.
		for (int i = 1; i < Define.material_count; i++)
			Game_Data.warehouse_stock.materials[i] = i == 3 ? 0 : 7;
		Resources_menu_manager warehouse = open_submenu<Resources_menu_manager>(Define.UI_submenu.Resources_Menu);
		warehouse.tag_switch_to_material();
		EngineLoop.Run(30);
		List<Scroll_list_element_Item> cells = filled_cells();
		// Indices 1 to material_count-1 are material_count-1 materials; leaving out the one with
		// zero stock gives material_count-2 cells.
		Assert.Equal(Define.material_count - 2, cells.Count);
		Assert.Equal(Define.Item_class.Materials, cells[0].get_item_class());
		Assert.Equal("ICON_MATERIAL_" + Base_Data.material[1].icon_index, cells[0].icon_img.sprite.name);
		Assert.Equal("7", cells[0].count_text.text);
		Assert.DoesNotContain(cells, c => c.get_item_index() == 3);
		Assert.True(warehouse.tag_material_light.activeSelf);

		warehouse.tag_switch_to_item();
		EngineLoop.Run(30);
		cells = filled_cells();
		Assert.Equal(Define.Item_class.Use_Items, cells[0].get_item_class());
		// Each item cell's count is checked against the stock entry for that cell's own index.
		Assert.Equal(Game_Data.warehouse_stock.items[cells[0].get_item_index()].ToString(), cells[0].count_text.text);

		warehouse.tag_switch_to_totem();
		EngineLoop.Run(30);
		cells = filled_cells();
		Assert.Equal(Define.Item_class.Totems, cells[0].get_item_class());
		Assert.True(warehouse.btn_totem_forge.activeSelf);

		int totem_key = cells[0].get_item_index();
		// Tapping a totem cell opens the details popup. Its name, "x" count and icon all come from
		// the tapped totem's key.
		click(cells[0].gameObject);
		Warehouse_item_popmenu details = Define.UI_Root_mngr.open_popmenu_and_get_manager<Warehouse_item_popmenu>(Define.UI_popmenu.Warehouse_Item_Popmenu);
		Assert.Equal(Language_manager.get_value(Define.string_type.Item, "name_" + Base_Data.totem[totem_key].name_key), details.name_text.text);
		Assert.Equal("x" + Game_Data.warehouse_stock.totems[totem_key], details.count_text.text);
		Assert.Equal("ICON_TOTEM_" + Base_Data.totem[totem_key].icon_index, details.icon_img.sprite.name);
	}

	// ---- battle HUD -------------------------------------------------------------------------------

	[Fact]
	public void Battle_hud_shows_combo_power_boss_and_gods_from_the_battle_state()
	{
		// Boot.panel makes a new HUD object under the UI root on each call, which is why the
		// finally block destroys it.
		Manual_Panel_manager hud = open_panel<Manual_Panel_manager>();
		Manual_Battle_manager battle = hud.manual_mngr;
		List<int> gods = new List<int>(Game_Data.current_gods);
		// A value of -1 marks an empty god slot, so slots 2 and 3 stay hidden while slot 1 shows
		// god 4.
		Game_Data.current_gods = new List<int> { 4, -1, -1 };
		try {
			battle.combo_count = 12;
			battle.fever = true;
			battle.group_count = 6;
			battle.is_god_new = true;
			// The fields are set on the battle state first, then one refresh copies them into the
			// HUD.
			hud.refresh_all_ui();
			Assert.Equal("12", hud.combo_txt.text);
			Assert.True(hud.screen_effect.activeSelf);
			// No god yet: 6 of 12 groups is half the bar, reached 0.01 a frame.
			EngineLoop.Run(60);
			Assert.Equal(0.5f, hud.power_bar_img.fillAmount, 3);
			Assert.True(hud.full_bar_effect_obj_list[0].activeSelf);
			Assert.False(hud.full_bar_effect_obj_list[1].activeSelf);
			// Slot 1 shows the first god in Game_Data.current_gods; the empty ones hide.
			Assert.True(hud.gods_code_objs[0].activeSelf);
			Assert.Equal(Language_manager.get_value(Define.string_type.Ui, "god_name_" + Game_Data.gods[Game_Data.current_gods[0]].type), hud.gods_code_txts[0].text);
			Assert.False(hud.gods_code_objs[1].activeSelf);

			// A god at power 2 is up: its slot lights, the others stay dark.
			battle.is_god_new = false;
			// is_god_new is turned off before the usable god is added, then refresh_god redraws
			// the god buttons from can_use_god.
			battle.can_use_god.Add(new Manual_Battle_manager.Can_Use_God { god_index = 2, power_level = 2 });
			hud.refresh_god();
			Assert.Equal("god_high_" + Base_Data.god[Game_Data.gods[2].type].icon_index, hud.god_btn_img_list[0].sprite.name);
			Assert.Equal("god_low_0", hud.god_btn_img_list[1].sprite.name);

			// Two boss units at 50/100 and 100/100: three quarters, so the first bar is a quarter.
			Define.current_boss.Add(new FightUnit { currentHp = 50, MaxHP = 100, fightUnitAttribute = new FightUnit.FightUnitAttribute { id = 104, level = 7 } });
			Define.current_boss.Add(new FightUnit { currentHp = 100, MaxHP = 100, fightUnitAttribute = new FightUnit.FightUnitAttribute { id = 104, level = 7 } });
			// Two frames let the HUD pick up the boss entries added to Define.current_boss.
			EngineLoop.Run(2);
			Assert.True(hud.boss_portrait.enabled);
			Assert.Equal("ICON_BOSS_31", hud.boss_portrait.sprite.name);
			Assert.Equal("Lv.7", hud.boss_level_txt.text);
			Assert.Equal(0.25f, hud.boss_hp_bar_img_1.fillAmount, 3);
			Assert.Equal(1f, hud.boss_hp_bar_img_2.fillAmount);

			// A beat button reaches the battle.
			hud.press_beat_btn(2);
			Assert.Equal(new List<int> { 2 }, battle.pressed_notes);
			Assert.Equal("pressed_2", hud.note_btn_img_list[2].sprite.name);
		} finally {
			// Clears the boss list and puts back the saved gods.
			Define.current_boss.Clear();
			Game_Data.current_gods = gods;
			GameObject.Destroy(hud.gameObject);
		}
	}
}
