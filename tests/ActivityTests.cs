using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The daily sign-in screen and the activities popup with its tabs, opened as the home
/// screen's buttons open them, as shipped.
/// </summary>
public class ActivityTests : IDisposable
{

	/// <summary>
	/// Cleared in both the constructor and Dispose, so LastRequest only sees requests made by the
	/// current test.
	/// </summary>
	readonly GameServerStandIn server;
	/// <summary>
	/// Saved here because the growth-plan tests set Game_Data.tribe.level to 4 and 50; Dispose puts
	/// it back.
	/// </summary>
	readonly int tribe_level;

	public ActivityTests()
	{
		Boot.Start();
		server = Server.get();
		server.Clear();
		// Starts every test with has_call_back set, since the waits in open_popup and open_qiandao
		// end on it being true.
		Define.has_call_back = true;
		// Several tests switch to kRel or kRALTAFEN, which changes how purchases and rewards are
		// handled, so each test starts from kMIStory.
		GameSetting.CHANNEL_TYPE = Define.Channel_Type.kMIStory;
		Game_Data.festival_activity.has_festival = false;	// other tests' server replies may have set one
		tribe_level = Game_Data.tribe.level;
	}

	public void Dispose()
	{
		GameSetting.CHANNEL_TYPE = Define.Channel_Type.kMIStory;
		Game_Data.festival_activity.has_festival = false;
		Game_Data.tribe.level = tribe_level;
		Define.UI_Root_mngr.close_all_popmenus();
		EngineLoop.Run(2);
		Define.has_call_back = true;
		Define.is_purchasing = false;
		server.Clear();
	}

	// The activities popup as the home screen's button opens it: 1120, then the popup.
	Huodong_popmenu_manager open_popup()
	{
		// Answers request 1120 with four ints, all zero, before the button press that sends it.
		server.SetReply(1120, w => { w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
		Boot.home().switch_to_activity_menu();
		// Fails the test if has_call_back is not true within the limit of 30 given to RunUntil;
		// the extra frame after it lets the popup finish showing.
		Assert.True(EngineLoop.RunUntil(() => Define.has_call_back, 30));
		EngineLoop.Run(1);
		// The manager returned here gives the tests both the tab buttons and the pages they switch
		// between.
		return Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu);
	}

	static void click(GameObject go)
	{
		// Presses the button as a pointer click would, then runs two frames so the handler and any
		// reply callback have finished before the caller asserts.
		MyButton.Get(go).OnPointerClick();
		EngineLoop.Run(2);
	}

	static List<activity_item_small> rows(Component page)
	{
		// Rows come back in hierarchy order, so r[0], r[1] and so on match the rows of the reward
		// tables the tests seed.
		return new List<activity_item_small>(page.GetComponentsInChildren<activity_item_small>());
	}

	static List<List<Item_Pack>> packs(params string[] rewards)
	{
		// One inner list per argument, each parsed by convert_string_to_item_list; packs("2_0_88",
		// "5_4_10") gives two lists of one pack each.
		List<List<Item_Pack>> list = new List<List<Item_Pack>>();
		foreach (string r in rewards)
			list.Add(Game_Data.convert_string_to_item_list(r));
		return list;
	}

	static void set_list<T>(List<T> list, IEnumerable<T> values)
	{
		// Clears and refills the same list object, so whatever Game_Data or the UI holds a
		// reference to sees the new rows; assigning a new list would leave old references on the
		// old contents.
		list.Clear();
		list.AddRange(values);
	}

	// ---- daily sign-in -------------------------------------------------------------------------

	// The sign-in screen as the home screen's button opens it: 1033 reads the record (three days
	// signed unless said), then the screen shows.
	Qiandao_menu_manager open_qiandao(int days = 3)
	{
		// Cleared before every open; the sign-in test opens the screen twice and expects the
		// second open to use the new day count from 1033.
		Define.has_enroll_data_init = false;
		// Reply to 1033: the number of days already signed, then a timestamp string.
		server.SetReply(1033, w => { w.writeInt(days); w.writeString("2026-01-02 10:00:00"); });
		Boot.home().switch_to_qiandao_menu();
		Assert.True(EngineLoop.RunUntil(() => Define.has_call_back, 30));
		// The sign-in screen is a menu, not a popup, so it is read as the current menu manager.
		return Define.UI_Root_mngr.get_current_menu_manager<Qiandao_menu_manager>();
	}

	[Fact]
	public void Sign_in_shows_the_seven_days_claims_today_through_1032_and_refuses_a_second_claim()
	{
		server.SetReply(1032, w => w.writeInt(0));
		// Cleared first so the assert after the claim shows the claim itself set it.
		Red_Dot.has_sign_in = false;
		// Day 4's reward 3_2_1 adds one fish of type 2, checked against this saved count.
		int fish_2 = Game_Data.warehouse_stock.fishes[2];

		Qiandao_menu_manager m = open_qiandao();

		qiandao_item day1 = m.item_list[0].GetComponent<qiandao_item>();
		qiandao_item day4 = m.item_list[3].GetComponent<qiandao_item>();
		qiandao_item day5 = m.item_list[4].GetComponent<qiandao_item>();
		Assert.Equal("GoldSprite", day1.itemImg.sprite.name);	// Sign row 1: 0_0_1000
		Assert.Equal("1000", day1.countText.text);
		Assert.Equal("ICON_FISH_" + Base_Data.fish[2].icon_index, day4.itemImg.sprite.name);	// 3_2_1
		Assert.Equal("ICON_TOTEM_" + Base_Data.totem[1].icon_index, day5.itemImg.sprite.name);	// 4_1_1
		Assert.True(m.item_list[2].GetComponent<qiandao_item>().duihao.activeSelf);
		Assert.False(day4.duihao.activeSelf);
		Assert.True(day4.anim.gameObject.activeSelf);
		Assert.False(day5.anim.gameObject.activeSelf);
		// The day-7 rewards are shown in their own list; entry 0 is item 2 and entry 2 the 50
		// diamonds of 6_2_1|7_102_1|2_0_50.
		Assert.Equal("ICON_ITEM_" + Base_Data.item[2].icon_index, m.seven_item_list[0].sprite.name);	// 6_2_1|7_102_1|2_0_50
		Assert.Equal("DiamondSprite", m.seven_item_list[2].sprite.name);
		Assert.Equal("50", m.seven_item_count_list[2].text);

		click(day5.itemImg.gameObject);	// not today's slot
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "disable_sing"), Common.last_tip);
		// A refused slot sends no request.
		Assert.Null(server.LastRequest(1032));

		click(day4.itemImg.gameObject);
		Assert.NotNull(server.LastRequest(1032));
		// The claim moves the signed count from 3 to 4.
		Assert.Equal(4, Game_Data.TotalSignDay);
		Assert.True(Red_Dot.has_sign_in);
		Assert.Equal(fish_2 + 1, Game_Data.warehouse_stock.fishes[2]);
		Assert.True(day4.duihao.activeSelf);
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "sing_succ"), Common.last_tip);

		// Empties the request log so the null check below covers only the repeated click.
		server.Clear();
		click(day4.itemImg.gameObject);
		Assert.Null(server.LastRequest(1032));
		Assert.Equal(4, Game_Data.TotalSignDay);
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "disable_sing"), Common.last_tip);

		// Day 7 (6_2_1|7_102_1|2_0_50) grants the hero of type 102 under the id the reply gives.
		server.SetReply(1032, w => w.writeInt(57));
		Red_Dot.has_sign_in = false;
		// Six days signed makes day 7 today's slot; the 1032 reply's 57 becomes the new hero's id.
		m = open_qiandao(6);
		click(m.seven_bg.gameObject);
		Assert.Equal(102, Game_Data.heroes[57].type);
		// Removes the granted hero and returns to the home menu so later tests see the hero list
		// and menu as before.
		Game_Data.remove_hero(57);
		Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Op_Menu, false, false);
	}

	// ---- the activities popup -------------------------------------------------------------------

	[Fact]
	public void The_activities_popup_reaches_each_activity_tab()
	{
		Huodong_popmenu_manager pop = open_popup();
		Assert.True(pop.denglu_mngr.gameObject.activeSelf);		// no festival: the login tab first
		Assert.False(pop.jieri_btn.activeSelf);

		// Each tab button paired with its page; clicking each in turn must leave exactly that page
		// active in the hierarchy, and the login tab is last so the popup ends on it.
		var tabs = new (GameObject btn, Component page)[] {
			(pop.shouchong_btn, pop.shouchong_mngr), (pop.yueka_btn, pop.yueka_mngr), (pop.chengzhang_btn, pop.chengzhang_mngr),
			(pop.quanmin_btn, pop.quanmin_mngr), (pop.leiji_btn, pop.leiji_mngr), (pop.danbi_btn, pop.danbi_mngr),
			(pop.meiri_btn, pop.meiri_mngr), (pop.duihuan_btn, pop.duihuan_mngr), (pop.denglu_btn, pop.denglu_mngr),
		};
		foreach (var tab in tabs) {
			click(tab.btn);
			foreach (var other in tabs)
				Assert.Equal(other.page == tab.page, other.page.gameObject.activeInHierarchy);
		}

		// ChongZhi_popmenu_manager opens the popup on the card tab.
		Define.UI_Root_mngr.close_all_popmenus();
		// The asserts read pop from the first opening, so they pass only if reopening the popup
		// gives back the same popup object.
		open_popup().yueka(null);
		Assert.True(pop.yueka_mngr.gameObject.activeInHierarchy);
		Assert.False(pop.denglu_mngr.gameObject.activeInHierarchy);
	}

	[Fact]
	public void Seven_day_login_shows_the_qiri_rows_and_claims_today_through_1116()
	{
		// 1116 is answered with an empty string.
		server.SetReply(1116, w => w.writeString(""));
		// Three days of login rewards; day 1 is 20 diamonds, 1000 gold and two of item 11.
		set_list(Game_Data.qiri_reward, packs("2_0_20|0_0_1000|6_11_2", "2_0_30|0_0_2000|3_3_1", "2_0_40|0_0_3000|6_2_10"));
		// No day claimed yet and today still open, so row 0 is the claimable one and row 1 is not.
		Game_Data.activity_login_day = 0;
		Game_Data.activity_can_login_today = true;
		int diamond = Game_Data.tribe.diamond, gold = Game_Data.tribe.gold;
		// TryGetValue leaves item_11 at 0 when the stock has no item 11, so the +2 check below
		// also holds from none.
		Game_Data.warehouse_stock.items.TryGetValue(11, out int item_11);

		Huodong_popmenu_manager pop = open_popup();
		pop.denglu(null);	// as Op_menu_manager.acitivity_callback_fk does
		List<activity_item_small> r = rows(pop.denglu_mngr);

		Assert.Equal(3, r.Count);
		// Row titles insert the day number, row index plus one: row 1 shows "2".
		Assert.Equal(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "qiridenglu", "2"), r[1].title_txt.text);
		Assert.Equal("DiamondSprite", r[0].icon_list[0].sprite.name);
		Assert.Equal("20", r[0].amount_list[0].text);
		// icon_list[2] is row 0's third reward, 6_11_2.
		Assert.Equal("ICON_ITEM_" + Base_Data.item[11].icon_index, r[0].icon_list[2].sprite.name);
		Assert.True(r[0].get_btn.activeSelf);
		Assert.False(r[1].get_btn.activeSelf);

		click(r[0].get_btn);
		Assert.NotNull(server.LastRequest(1116));
		// The claim advances the login day from 0 to 1, which hides row 0's button and shows its
		// claimed label.
		Assert.Equal(1, Game_Data.activity_login_day);
		Assert.Equal(diamond + 20, Game_Data.tribe.diamond);
		Assert.Equal(gold + 1000, Game_Data.tribe.gold);
		Assert.Equal(item_11 + 2, Game_Data.warehouse_stock.items[11]);
		Assert.True(r[0].has_got_label.activeSelf);
		Assert.False(r[0].get_btn.activeSelf);
	}

	[Fact]
	public void Login_day_two_and_late_growth_tiers_credit_the_fish_items_and_materials_they_name()
	{
		// Day 2 of the 7-day login: 30 diamonds, 2000 gold and fish 38 on a store channel.
		server.SetReply(1116, w => w.writeString(""));
		set_list(Game_Data.qiri_reward, packs("2_0_20|0_0_1000|6_11_2", "2_0_30|0_0_2000|3_38_1"));
		// With one day already claimed, row 1 (day 2) is the claimable one, so its button is
		// clicked below.
		Game_Data.activity_login_day = 1;
		Game_Data.activity_can_login_today = true;
		int diamond = Game_Data.tribe.diamond, gold = Game_Data.tribe.gold, fish_38 = Game_Data.warehouse_stock.fishes[38];
		Huodong_popmenu_manager pop = open_popup();
		pop.denglu(null);
		click(rows(pop.denglu_mngr)[1].get_btn);
		Assert.Equal(diamond + 30, Game_Data.tribe.diamond);
		Assert.Equal(gold + 2000, Game_Data.tribe.gold);
		Assert.Equal(fish_38 + 1, Game_Data.warehouse_stock.fishes[38]);

		// Growth tiers 17 (fish 24, material 21) and 18 (fish 44, item 509).
		server.SetReply(1121, w => { });
		// Owns the plan with the last-claimed ids at 7 and 10 and the tribe at level 50 before
		// tiers 17 and 18 are clicked; Dispose restores the level.
		Game_Data.has_growth_plan = true;
		Game_Data.chengzhang_last_reward_id = 7;
		Game_Data.chengzhang_last_reward_id2 = 10;
		Game_Data.tribe.level = 50;
		int fish_24 = Game_Data.warehouse_stock.fishes[24], fish_44 = Game_Data.warehouse_stock.fishes[44], material_21 = Game_Data.warehouse_stock.materials[21];
		Game_Data.warehouse_stock.items.TryGetValue(509, out int item_509);
		click(pop.chengzhang_btn);
		// btn_list is indexed by tier, so these press tiers 17 and 18.
		click(pop.chengzhang_mngr.btn_list[17]);
		click(pop.chengzhang_mngr.btn_list[18]);
		Assert.Equal(fish_24 + 1, Game_Data.warehouse_stock.fishes[24]);
		Assert.Equal(material_21 + 1, Game_Data.warehouse_stock.materials[21]);
		Assert.Equal(fish_44 + 1, Game_Data.warehouse_stock.fishes[44]);
		Assert.Equal(item_509 + 1, Game_Data.warehouse_stock.items[509]);
	}

	[Fact]
	public void Month_and_life_cards_show_their_state_claim_todays_diamonds_and_unpaid_buying_grants_nothing()
	{
		// 1118 and 1119 answer the two card claims; 1200 would be the purchase request, which the
		// unpaid store never lets through.
		server.SetReply(1118, w => { });
		server.SetReply(1119, w => { });
		server.SetReply(1200, w => w.writeInt(0));
		// Both cards owned with today's reward unclaimed, ending 10 and 20 days from now, which
		// the remaining-time texts below show.
		Game_Data.is_month_vip = true;
		Game_Data.todays_month_vip_reward = true;
		Game_Data.month_vip_end_time = DateTime.Now.AddDays(10);
		Game_Data.is_life_vip = true;
		Game_Data.todays_life_vip_reward = true;
		Game_Data.life_vip_end_time = DateTime.Now.AddDays(20);

		Huodong_popmenu_manager pop = open_popup();
		click(pop.yueka_btn);
		yueka_manager y = pop.yueka_mngr;
		Assert.True(y.monthly_get_btn.activeSelf);
		Assert.False(y.monthly_buy_btn.activeSelf);
		Assert.Equal(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "yueka_remain_time", "10"), y.monthly_remain_txt.text);
		Assert.Equal(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "yueka_remain_time", "20"), y.life_remain_txt.text);
		// Price index 7 is the month card's; the same index picks the product asked of the store
		// further down.
		Assert.Equal(Define.diamond_price_list[7], y.money_txt_1.text);

		int diamond = Game_Data.tribe.diamond;
		// The claim methods are called directly, with two frames after each so the reply callbacks
		// run.
		y.get_month_reward();
		EngineLoop.Run(2);
		y.get_life_reward();
		EngineLoop.Run(2);
		Assert.NotNull(server.LastRequest(1118));
		Assert.NotNull(server.LastRequest(1119));
		// The two claims together add the entries at indexes 2 and 3 of activity_diamond_list.
		Assert.Equal(diamond + Define.activity_diamond_list[2] + Define.activity_diamond_list[3], Game_Data.tribe.diamond);
		Assert.False(y.monthly_get_btn.activeSelf);
		Assert.True(y.month_has_get.activeSelf);
		Assert.True(y.life_has_get.activeSelf);

		// Buying on a store channel: the billing stand-in answers unpaid.
		Game_Data.is_month_vip = false;
		// init redraws the tab with the month card no longer owned, which brings back its buy
		// button.
		y.init();
		Assert.True(y.monthly_buy_btn.activeSelf);
		diamond = Game_Data.tribe.diamond;
		int leiji = Game_Data.leiji_finished_count;
		y.buy_month_vip();
		EngineLoop.Run(2);
		// The last product asked of the store must be the one for index 7.
		List<string> asked = GameStatsManager.getInstance().requested;
		Assert.Equal(GameStatsManager.getInstance().getBuyIteminfo(7), asked[asked.Count - 1]);	// the month card's product
		// A failed payment sends no 1200 and changes nothing: no card, no diamonds, no top-up
		// count, and has_call_back is true again so later requests are not blocked.
		Assert.Null(server.LastRequest(1200));
		Assert.Equal(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_fails"), Common.last_tip);
		Assert.False(Game_Data.is_month_vip);
		Assert.Equal(diamond, Game_Data.tribe.diamond);
		Assert.Equal(leiji, Game_Data.leiji_finished_count);
		Assert.True(Define.has_call_back);
	}

	[Fact]
	public void Growth_plan_claims_a_reached_tier_through_1121_hides_one_not_reached_and_is_not_granted_unpaid()
	{
		server.SetReply(1121, w => { });
		Game_Data.has_growth_plan = true;
		// -1 means no tier claimed yet on either track, so tier 0 is the next one.
		Game_Data.chengzhang_last_reward_id = -1;
		Game_Data.chengzhang_last_reward_id2 = -1;
		Game_Data.tribe.level = 4;		// tier 0 needs 3, tier 1 needs 5
		int diamond = Game_Data.tribe.diamond;

		Huodong_popmenu_manager pop = open_popup();
		click(pop.chengzhang_btn);
		chengzhang_manager c = pop.chengzhang_mngr;
		Assert.True(c.btn_list[0].activeSelf);
		// The buy button is hidden because the plan is already owned.
		Assert.False(c.buy_btn.activeSelf);

		click(c.btn_list[0]);
		ServerRequest req = server.LastRequest(1121);
		// The growth plan is sent as activity 2, and tier index 0 goes out as SubID 1.
		Assert.Equal("2", req.Params["ID"]);
		Assert.Equal("1", req.Params["SubID"]);
		Assert.Equal(diamond + Define.growing_diamond_list[0], Game_Data.tribe.diamond);
		Assert.True(c.get_list[0].activeSelf);
		// Level 4 is below tier 1's 5, so its button stays hidden after tier 0 is claimed.
		Assert.False(c.btn_list[1].activeSelf);

		// Buying on kRel goes through the store, which answers unpaid: no test purchase, no plan.
		server.SetReply(1200, w => w.writeInt(0));
		GameSetting.CHANNEL_TYPE = Define.Channel_Type.kRel;
		Game_Data.has_growth_plan = false;
		int leiji = Game_Data.leiji_finished_count;
		// On kRel this goes to the store, which answers unpaid, so no 1200 is sent and the plan
		// stays unowned.
		c.buy_plan();
		EngineLoop.Run(2);
		Assert.Null(server.LastRequest(1200));
		Assert.False(Game_Data.has_growth_plan);
		Assert.Equal(leiji, Game_Data.leiji_finished_count);
	}

	[Fact]
	public void Welfare_claims_the_next_reached_milestone_through_1121_and_hides_one_not_reached()
	{
		server.SetReply(1121, w => { });
		// 20 finished reaches the first milestone but not the next one, 30; -1 means nothing
		// claimed yet.
		Game_Data.fuli_finished_count = 20;
		Game_Data.fuli_last_reward_id = -1;
		int gold = Game_Data.tribe.gold;

		Huodong_popmenu_manager pop = open_popup();
		click(pop.quanmin_btn);
		quanmin_manager q = pop.quanmin_mngr;
		Assert.Equal("20", q.count_txt.text);
		Assert.True(q.btn_list[0].activeSelf);

		click(q.btn_list[0]);
		ServerRequest req = server.LastRequest(1121);
		// Welfare is activity 3; milestone 0 goes out as SubID 1 and credits 20000 gold.
		Assert.Equal("3", req.Params["ID"]);
		Assert.Equal("1", req.Params["SubID"]);
		Assert.Equal(gold + 20000, Game_Data.tribe.gold);
		Assert.True(q.get_list[0].activeSelf);
		Assert.False(q.btn_list[1].activeSelf);	// 30 not reached
	}

	[Fact]
	public void Cumulative_top_up_claims_a_reached_row_through_1121_and_not_one_beyond_the_total()
	{
		server.SetReply(1121, w => { });
		Huodong_popmenu_manager pop = open_popup();
		// kRALTAFEN grants the row's own reward (other store channels a fixed table: 30000 gold for row 1)
		GameSetting.CHANNEL_TYPE = Define.Channel_Type.kRALTAFEN;
		// Thresholds 6, 30 and 98 against 30 finished: rows 0 and 1 are reached, row 2 is not; -1
		// below means nothing claimed, so row 0 comes first.
		set_list(Game_Data.leiji_condition, new[] { 6, 30, 98 });
		set_list(Game_Data.leiji_reward, packs("2_0_88", "5_4_10", "6_6_20"));
		Game_Data.leiji_finished_count = 30;
		Game_Data.leiji_last_reward_id = -1;
		int gold = Game_Data.tribe.gold, diamond = Game_Data.tribe.diamond;

		click(pop.leiji_btn);
		List<activity_item_small> r = rows(pop.leiji_mngr);
		Assert.Equal(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "lengjichongzhi", "98"), r[2].title_txt.text);
		Assert.Equal("88", r[0].amount_list[0].text);
		Assert.Equal("ICON_MATERIAL_" + Base_Data.material[4].icon_index, r[1].icon_list[0].sprite.name);
		Assert.True(r[0].get_btn.activeSelf);

		click(r[0].get_btn);
		ServerRequest req = server.LastRequest(1121);
		// Cumulative top-up is activity 1; row 0 goes out as SubID 1.
		Assert.Equal("1", req.Params["ID"]);
		Assert.Equal("1", req.Params["SubID"]);
		Assert.Equal(diamond + 88, Game_Data.tribe.diamond);
		// Gold is unchanged, so the 30000-gold table used on other store channels was not applied;
		// only the row's own 88 diamonds were.
		Assert.Equal(gold, Game_Data.tribe.gold);
		Assert.True(r[0].has_got_label.activeSelf);
		// Once row 0 is claimed, row 1 becomes the next claimable row; row 2's 98 stays out of
		// reach.
		Assert.True(r[1].get_btn.activeSelf);
		Assert.False(r[2].get_btn.activeSelf);
	}

	[Fact]
	public void Single_top_up_claims_a_reached_row_through_1122_and_not_an_unreached_one()
	{
		server.SetReply(1122, w => { });
		set_list(Game_Data.danbi_condition, new[] { 6, 30, 68, 128, 328, 648 });
		set_list(Game_Data.danbi_reward, packs("0_0_10000", "0_0_50000", "0_0_100000|6_6_1", "6_15_5", "6_15_10", "6_15_15"));
		// Fresh arrays replace any left by earlier tests; only row 1 (threshold 30) is marked
		// claimable.
		Game_Data.danbi_has_reward = new bool[6];
		Game_Data.danbi_can_reward = new bool[6];
		Game_Data.danbi_can_reward[1] = true;
		int gold = Game_Data.tribe.gold;

		Huodong_popmenu_manager pop = open_popup();
		click(pop.danbi_btn);
		List<activity_item_small> r = rows(pop.danbi_mngr);
		Assert.Equal(6, r.Count);
		Assert.Equal("50000", r[1].amount_list[0].text);
		Assert.False(r[0].get_btn.activeSelf);
		Assert.True(r[1].get_btn.activeSelf);

		click(r[1].get_btn);
		// The request carries the row's threshold, 30, not its index.
		Assert.Equal("30", server.LastRequest(1122).Params["Count"]);
		Assert.Equal(gold + 50000, Game_Data.tribe.gold);
		Assert.True(Game_Data.danbi_has_reward[1]);
		Assert.True(r[1].has_got_label.activeSelf);
		Assert.False(r[0].get_btn.activeSelf);
	}

	[Fact]
	public void Daily_top_up_claims_a_reached_row_through_1164_and_not_an_unreached_one()
	{
		server.SetReply(1164, w => { });
		set_list(Game_Data.meiri_condition, new[] { 6, 30 });
		set_list(Game_Data.meiri_reward, packs("2_0_60", "2_0_300"));
		// Entry index 1 can be claimed, entry index 2 cannot; they map to rows 0 and 1.
		set_list(Game_Data.DayRewardList, new[] {
			new DailyReward_Data { index = 1, canget = true },
			new DailyReward_Data { index = 2 } });
		int diamond = Game_Data.tribe.diamond;

		Huodong_popmenu_manager pop = open_popup();
		click(pop.meiri_btn);
		List<activity_item_small> r = rows(pop.meiri_mngr);
		Assert.Equal(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "meirichongzuan", "30"), r[1].title_txt.text);
		Assert.True(r[0].get_btn.activeSelf);
		Assert.False(r[1].get_btn.activeSelf);

		click(r[0].get_btn);
		// The ID sent is the entry's index field, 1, not the row position 0.
		Assert.Equal("1", server.LastRequest(1164).Params["ID"]);
		Assert.Equal(diamond + 60, Game_Data.tribe.diamond);
		Assert.True(Game_Data.DayRewardList[0].rewarded);
		Assert.True(r[0].has_got_label.activeSelf);
		Assert.False(r[1].get_btn.activeSelf);
	}

	[Fact]
	public void First_pack_shows_its_price_and_buying_goes_through_the_store_which_answers_unpaid()
	{
		server.SetReply(1200, w => w.writeInt(0));
		Game_Data.has_got_first_gift = false;
		int leiji = Game_Data.leiji_finished_count;

		Huodong_popmenu_manager pop = open_popup();
		click(pop.shouchong_btn);
		shouchong_manager s = pop.shouchong_mngr;
		// The first pack's price is entry 6 of diamond_price_list.
		Assert.Equal(Define.diamond_price_list[6], s.money_txt.text);
		Assert.Equal(Language_manager.get_value(Define.string_type.Activity, "mengxin_title_five"), s.mengxin_title.text);
		Assert.True(s.buy_btn.activeSelf);

		s.buy_pack();
		EngineLoop.Run(2);
		// Unpaid, so no 1200 is sent, the gift is not marked as got, the top-up count is unchanged
		// and the buy button stays.
		Assert.Null(server.LastRequest(1200));
		Assert.Equal(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_fails"), Common.last_tip);
		Assert.False(Game_Data.has_got_first_gift);
		Assert.Equal(leiji, Game_Data.leiji_finished_count);
		Assert.True(s.buy_btn.activeSelf);
	}

	[Fact]
	public void Festival_shows_its_timer_exchanges_materials_through_1154_and_refuses_too_few()
	{
		// 1154 answers the exchanges; 1200 would be the gift purchase.
		server.SetReply(1154, w => { });
		server.SetReply(1200, w => w.writeInt(0));
		Festival_Activity f = Game_Data.festival_activity;	// as 1153 fills it
		f.has_festival = true;
		f.bg_index = 1;
		// Two days and an hour ahead, so the timer shows 2 days remaining.
		f.ending_time = DateTime.Now.AddDays(2).AddHours(1);
		f.in_app_purchase_index = 11;
		f.can_buy_gift = true;
		f.gift_items.Clear();
		// The gift holds five of material 3, checked further down to be not credited.
		f.gift_items.Add(Game_Data.convert_string_to_item_list("5_3_5")[0]);
		f.exchanges.Clear();
		// Row 0 costs 10 of material 4 for two of item 6; row 1 costs 1000 of material 5 for one
		// totem 1.
		f.exchanges.Add(exchange(1, 4, 10, "6_6_2"));
		f.exchanges.Add(exchange(2, 5, 1000, "4_1_1"));
		// 25 covers row 0's cost of 10; 999 is one short of row 1's 1000.
		Game_Data.warehouse_stock.materials[4] = 25;
		Game_Data.warehouse_stock.materials[5] = 999;
		Game_Data.warehouse_stock.items.TryGetValue(6, out int item_6);

		Huodong_popmenu_manager pop = open_popup();	// a festival runs: its tab comes first
		jieri_manager j = pop.jieri_mngr;
		Assert.True(j.gameObject.activeInHierarchy);
		Assert.True(pop.jieri_btn.activeSelf);
		Assert.Equal(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "remain_days", "2"), j.timer_txt.text);
		Assert.True(j.buy_btn.activeSelf);
		festival_reward_item[] r = j.GetComponentsInChildren<festival_reward_item>();
		Assert.Equal(2, r.Length);
		Assert.Equal("ICON_MATERIAL_" + Base_Data.material[4].icon_index, r[0].cost_icon.sprite.name);
		Assert.Equal("10", r[0].cost_txt.text);
		Assert.Equal("25", r[0].owned_txt.text);
		Assert.Equal("ICON_ITEM_" + Base_Data.item[6].icon_index, r[0].reward_icon.sprite.name);

		click(r[1].btn_obj);	// 999 of 1000
		Assert.Null(server.LastRequest(1154));
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "festival_not_enough"), Common.last_tip);

		click(r[0].btn_obj);
		// The ID sent is the exchange's activity_index, always 1 from exchange(); SubID is its sub
		// id.
		ServerRequest req = server.LastRequest(1154);
		Assert.Equal("1", req.Params["ID"]);
		Assert.Equal("1", req.Params["SubID"]);
		// 25 minus the cost of 10 leaves 15, and the owned text is redrawn to match.
		Assert.Equal(15, Game_Data.warehouse_stock.materials[4]);
		Assert.Equal(item_6 + 2, Game_Data.warehouse_stock.items[6]);
		Assert.Equal("15", r[0].owned_txt.text);

		// A second row tapped before the reply leaves the pending claim as it was.
		Game_Data.warehouse_stock.materials[5] = 1000;
		// A raw press without frames, so row 0's claim is still waiting for its reply when row 1
		// is clicked.
		MyButton.Get(r[0].btn_obj).OnPointerClick();
		click(r[1].btn_obj);
		// Row 0 went through a second time (15 - 10 = 5, item 6 up by 2 + 2) while row 1's
		// material 5 stays at 1000.
		Assert.Equal(5, Game_Data.warehouse_stock.materials[4]);
		Assert.Equal(1000, Game_Data.warehouse_stock.materials[5]);
		Assert.Equal(item_6 + 4, Game_Data.warehouse_stock.items[6]);

		// The gift goes through the store, which answers unpaid.
		int material_3 = Game_Data.warehouse_stock.materials[3];
		// Unpaid: no 1200, no five of material 3, and the gift can still be bought.
		click(j.buy_btn);
		Assert.Null(server.LastRequest(1200));
		Assert.Equal(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_fails"), Common.last_tip);
		Assert.Equal(material_3, Game_Data.warehouse_stock.materials[3]);
		Assert.True(f.can_buy_gift);

		// When the festival ends the popup is reopened without it.
		f.ending_time = DateTime.Now;
		// Two frames let the popup see the festival has ended; it stays open, drops the festival
		// tab and shows the login tab.
		EngineLoop.Run(2);
		Assert.True(pop.gameObject.activeSelf);
		Assert.False(j.gameObject.activeSelf);
		Assert.False(pop.jieri_btn.activeSelf);
		Assert.True(pop.denglu_mngr.gameObject.activeSelf);
		// A new Festival_Activity so its lists and flags do not carry into later tests.
		Game_Data.festival_activity = new Festival_Activity();
	}

	[Fact]
	public void Festivals_end_on_a_wide_channel_reopens_the_wide_popup()
	{
		// On kRALTAFEN opening the activities also sends 1163, answered here with six zero ints,
		// and the popup comes up as Huodong_popmenu_wide.
		server.SetReply(1163, w => { w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
		Festival_Activity f = Game_Data.festival_activity;
		f.has_festival = true;
		f.bg_index = 1;
		f.ending_time = DateTime.Now.AddHours(1);
		f.exchanges.Clear();
		f.exchanges.Add(exchange(1, 4, 10, "6_6_2"));
		GameSetting.CHANNEL_TYPE = Define.Channel_Type.kRALTAFEN;
		server.SetReply(1120, w => { w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
		Boot.home().switch_to_activity_menu();
		// Waits until 1163 has been requested and its callback has come back, not only on
		// has_call_back.
		Assert.True(EngineLoop.RunUntil(() => server.LastRequest(1163) != null && Define.has_call_back, 30));
		EngineLoop.Run(1);
		Assert.True(GameObject.Find("Huodong_popmenu_wide").GetComponent<Huodong_popmenu_manager>().jieri_mngr.gameObject.activeInHierarchy);

		f.ending_time = DateTime.Now;
		EngineLoop.Run(2);
		// The reopened popup is the wide one again, and the regular Huodong_popmenu is never
		// created.
		Assert.NotNull(GameObject.Find("Huodong_popmenu_wide"));
		Assert.Null(GameObject.Find("Huodong_popmenu"));
		Game_Data.festival_activity = new Festival_Activity();
	}

	static Activity_Exchange exchange(int sub_id, int material, int cost, string reward)
	{
		// Builds the cost as a material pack string: exchange(1, 4, 10, "6_6_2") costs "5_4_10",
		// ten of material 4, and takes only the first pack of each string.
		Activity_Exchange ex = new Activity_Exchange();
		ex.activity_index = 1;
		ex.activity_sub_id = sub_id;
		ex.conditions = Game_Data.convert_string_to_item_list("5_" + material + "_" + cost)[0];
		ex.rewards = Game_Data.convert_string_to_item_list(reward)[0];
		return ex;
	}

	[Fact]
	public void Gift_code_of_10_to_20_characters_is_sent_as_1123_and_others_are_refused_before_sending()
	{
		// 1123 is answered with 1, which the popup shows as a success.
		server.SetReply(1123, w => w.writeInt(1));
		Huodong_popmenu_manager pop = open_popup();
		click(pop.duihuan_btn);
		duihuan_manager d = pop.duihuan_mngr;
		string refused = Language_manager.get_value(Define.string_type.Tip, "exchange_inavialable");

		// 9 and 21 characters, just outside the 10 to 20 accepted; input_change is called after
		// each text change as the input field would.
		foreach (string code in new[] { "ABC123456", "ABCDEFGHIJ12345678901" }) {
			d.input_txt.text = code;
			d.input_change();
			d.apply_code();
			EngineLoop.Run(2);
			Assert.Null(server.LastRequest(1123));
			Assert.Equal(refused, Common.last_tip);
		}

		// Exactly 10 characters, the shortest accepted, is sent unchanged as the Code parameter.
		d.input_txt.text = "ABCDEFGHIJ";
		d.input_change();
		d.apply_code();
		EngineLoop.Run(2);
		Assert.Equal("ABCDEFGHIJ", server.LastRequest(1123).Params["Code"]);
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "exchange_success"), Common.last_tip);
	}
}
