// The mailbox and one mail, the pvp battle log, hero rename, god change, clan donation and
// the new-player tabs, each opened as the game opens it and read from what it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MailPvpClanTests
{
	/// <summary>
	/// Every test calls this first. Boot.Start readies the game, and has_call_back is set to true,
	/// the state in which no reply is awaited, so a flag left false by an earlier test cannot stall
	/// the waits and checks that follow. The server object that the tests configure is returned.
	/// </summary>
	static GameServerStandIn start()
	{
		Boot.Start();
		Define.has_call_back = true;
		return Server.get();
	}

	/// <summary>
	/// Counts every request with this action id that the server has recorded. Tests read the count
	/// before acting and compare it afterwards, so only the difference matters and requests from
	/// earlier steps do no harm.
	/// </summary>
	static int sent(GameServerStandIn server, int id)
	{
		return server.Requests.Count(r => r.ActionId == id);
	}

	static string tip(string key)
	{
		// Gives the localized Tip text for a key; tests compare it with Common.last_tip to learn
		// which message the last action showed.
		return Language_manager.get_value(Define.string_type.Tip, key);
	}

	// The mailbox as the home screen's button opens it: 1051 brings the mails {id, title, attach},
	// then the mailbox lists them.
	static Xinxiang_menu_manager open_mailbox(params (int id, string title, string attach)[] mails)
	{
		// Each record carries, in this order, the id, title, content, sender, send time,
		// attachment string and a closing int 0. The day of the send time is id % 28 + 1, printed
		// as two digits, so mail 12 gets 12 % 28 + 1 = 13 and mail 21 gets 22.
		Server.get().SetReply(1051, w => Program.records(w, mails.Length, (r, i) => {
			r.writeInt(mails[i].id); r.writeString(mails[i].title); r.writeString("content of " + mails[i].title); r.writeString("GM");
			r.writeString("2026-03-" + (mails[i].id % 28 + 1).ToString("00") + " 10:00:00"); r.writeString(mails[i].attach); r.writeInt(0);
		}));
		// The button's request clears has_call_back, and RunUntil waits, with a limit of 30, until
		// the reply sets it again; one more step runs before the current menu is read.
		Boot.home().switch_to_xinxiang_menu();
		Assert.True(EngineLoop.RunUntil(() => Define.has_call_back, 30));
		EngineLoop.Step();
		return Define.UI_Root_mngr.get_current_menu_manager<Xinxiang_menu_manager>();
	}

	// One mail as its row in the mailbox opens it.
	static Xinjian_menu_manager open_mail(Xinxiang_menu_manager box, int id)
	{
		// Single throws unless exactly one shown row has this id, so opening a mail that was
		// deleted or listed twice fails here. The click goes through MyButton as a tap would, and
		// the mail view that then becomes current is returned.
		MyButton.Get(rows(box).Single(r => r.id == id).gameObject).OnPointerClick();
		return Define.UI_Root_mngr.get_current_menu_manager<Xinjian_menu_manager>();
	}

	static List<xinxiang_item> rows(Xinxiang_menu_manager box)
	{
		// Rows come back in child order, which is the order the mailbox test compares titles in;
		// only rows whose own object is active count as shown mails.
		return box.Contaner.GetComponentsInChildren<xinxiang_item>().Where(r => r.gameObject.activeSelf).ToList();
	}

	[Fact]
	public void Mailbox_lists_the_mails_shows_the_empty_sign_and_opens_a_mail()
	{
		start();
		// Opening with no mails shows the empty sign, lists no rows and leaves the new-mail red
		// dot off.
		Xinxiang_menu_manager box = open_mailbox();
		Assert.True(box.NoCountObj.activeSelf);
		Assert.Empty(rows(box));
		Assert.False(Red_Dot.has_new_mail);

		// Reopening with two mails hides the empty sign and turns the red dot on.
		box = open_mailbox((11, "Welcome", ""), (12, "Gift", "0_500"));

		Assert.False(box.NoCountObj.activeSelf);
		Assert.True(Red_Dot.has_new_mail);
		List<xinxiang_item> shown = rows(box);
		// Titles appear in the order the reply sent them.
		Assert.Equal(new[] { "Welcome", "Gift" }, shown.Select(r => r.title.text));
		// The row shows the send time parsed and printed again with DateTime.ToString in the
		// current culture, not the reply text as written; mail 12's day 13 comes from the formula
		// in open_mailbox.
		Assert.Equal(new DateTime(2026, 3, 13, 10, 0, 0).ToString(), shown[1].info.text);

		// Tapping the second row switches to the single-mail view, which shows that mail's title.
		MyButton.Get(shown[1].gameObject).OnPointerClick();

		Assert.Equal(Define.UI_submenu.Xinjian_menu, UI_Root_manager.get_current_ui());
		Assert.Equal("Gift", Define.UI_Root_mngr.get_current_menu_manager<Xinjian_menu_manager>().title.text);
	}

	[Fact]
	public void One_mail_shows_its_attachments_claims_them_then_deletes_it_and_deletes_a_plain_mail()
	{
		GameServerStandIn server = start();
		// Mail 21's attachment string holds entries split by '|'. Its first field picks gold,
		// diamond, fish, totem, material or item in that order, as the icon check below shows.
		// Gold and diamond entries carry only an amount; the others carry a type id and an amount,
		// so "2_1_3" is three of fish 1.
		Xinxiang_menu_manager box = open_mailbox((21, "Rewards", "0_500|1_20|2_1_3|3_1_1|4_1_5|5_1_2"), (22, "News", ""));
		// Both replies are empty bodies, so the test checks what is sent and what the client does
		// locally.
		server.SetReply(1053, w => { });
		server.SetReply(1052, w => { });
		// Balances are read first so the claim can be checked as exact increases.
		int gold = Game_Data.tribe.gold, diamond = Game_Data.tribe.diamond;
		int fish = Game_Data.warehouse_stock.fishes[1], totem = Game_Data.warehouse_stock.totems[1], material = Game_Data.warehouse_stock.materials[1];
		// Item 1 may be absent from the items dictionary before the claim, so it counts as 0;
		// after the claim it must exist.
		int item = Game_Data.warehouse_stock.items.ContainsKey(1) ? Game_Data.warehouse_stock.items[1] : 0;

		Xinjian_menu_manager mail = open_mail(box, 21);

		Assert.Equal("Rewards", mail.title.text);
		Assert.Equal("content of Rewards", mail.info.text);
		Assert.Equal("GM", mail.sender.text);
		// The shown time is the parsed time stored for the mail under its id in mail_date.
		Assert.Equal(Game_Data.mail_date[21].time.ToString(), mail.time.text);
		// A mail with attachments shows the reward panel and hides the delete button; a plain mail
		// does the reverse, as checked further down.
		Assert.True(mail.reward_obj.activeSelf);
		Assert.False(mail.delate_obj.activeSelf);
		xinjianreward_item[] icons = mail.reward_conter.GetComponentsInChildren<xinjianreward_item>();
		// There is one icon per entry, in string order. Each count shows the entry's last field,
		// and class_index is 1 for both gold and diamond, then 5, 4, 2 and 3 for fish, totem,
		// material and item.
		Assert.Equal(new[] { "GoldSprite", "DiamondSprite", "ICON_FISH_1", "ICON_TOTEM_1", "ICON_MATERIAL_1", "ICON_ITEM_1" }, icons.Select(i => i.itemIcon.sprite.name));
		Assert.Equal(new[] { "500", "20", "3", "1", "5", "2" }, icons.Select(i => i.countText.text));
		Assert.Equal(new[] { 1, 1, 5, 4, 2, 3 }, icons.Select(i => i.GetComponent<Info_value>().class_index));
		MyButton.Get(icons[4].gameObject).OnPointerClick();	// an attachment icon opens its item's details
		// The popup's manager is fetched only to read its icon, which must be the material's; all
		// popups are then closed so the claim starts with none open.
		Assert.Equal("ICON_MATERIAL_1", Define.UI_Root_mngr.open_popmenu_and_get_manager<Warehouse_item_popmenu>(Define.UI_popmenu.Warehouse_Item_Popmenu).icon_img.sprite.name);
		Define.UI_Root_mngr.close_all_popmenus();

		// Claiming sends both 1053 and 1052 with the mail's id, and the wait ends once mail 21
		// leaves mail_date.
		mail.reward_click();
		EngineLoop.RunUntil(() => !Game_Data.mail_date.ContainsKey(21), 10);

		Assert.Equal("21", server.LastRequest(1053).Params["ID"]);
		Assert.Equal("21", server.LastRequest(1052).Params["ID"]);
		// Each balance rises by exactly its attachment amount; for example, gold rises by 500 and
		// material 1 by 5.
		Assert.Equal(gold + 500, Game_Data.tribe.gold);
		Assert.Equal(diamond + 20, Game_Data.tribe.diamond);
		Assert.Equal(fish + 3, Game_Data.warehouse_stock.fishes[1]);
		Assert.Equal(totem + 1, Game_Data.warehouse_stock.totems[1]);
		Assert.Equal(material + 5, Game_Data.warehouse_stock.materials[1]);
		Assert.Equal(item + 2, Game_Data.warehouse_stock.items[1]);
		Assert.Equal(tip("mail_get_items_success"), Common.last_tip);
		// After the claim the game is back on the mailbox with no reply pending.
		Assert.Equal(Define.UI_submenu.Xinxiang_menu, UI_Root_manager.get_current_ui());
		Assert.True(Define.has_call_back);

		// The checks below use the earlier mail variable, so they rely on the mail view being the
		// same object each time it opens.
		EngineLoop.Step();
		open_mail(box, 22);
		Assert.False(mail.reward_obj.activeSelf);
		Assert.True(mail.delate_obj.activeSelf);
		// No icons from mail 21 remain in the reward container.
		Assert.Empty(mail.reward_conter.GetComponentsInChildren<xinjianreward_item>());

		// Deleting sends 1052 with id 22 and returns to the mailbox.
		mail.del_mail();
		EngineLoop.RunUntil(() => !Game_Data.mail_date.ContainsKey(22), 10);

		Assert.Equal("22", server.LastRequest(1052).Params["ID"]);
		Assert.Equal(tip("mail_delete_success"), Common.last_tip);
		Assert.Equal(Define.UI_submenu.Xinxiang_menu, UI_Root_manager.get_current_ui());
		// With the last mail gone, the mailbox shows its empty sign again.
		Assert.True(Define.UI_Root_mngr.get_current_menu_manager<Xinxiang_menu_manager>().NoCountObj.activeSelf);
	}

	[Fact]
	public void After_a_claim_the_delete_request_keeps_its_timeout()
	{
		GameServerStandIn server = start();
		Xinxiang_menu_manager box = open_mailbox((31, "Lost", "0_10"));
		// The claim itself succeeds, while every 1052 reply is an error.
		server.SetReply(1053, w => { });
		server.SetError(1052, 9, "lost");
		int deletes = sent(server, 1052);
		Xinjian_menu_manager mail = open_mail(box, 31);

		mail.reward_click();
		// One step is enough for the claim reply to land and for the delete request to go out.
		EngineLoop.Step();
		Assert.Equal(deletes + 1, sent(server, 1052));
		// The error reply to the delete leaves the client still waiting.
		Assert.False(Define.has_call_back);

		// Running one second past TimeOutManager.request_seconds lets the timeout end the wait and
		// show the time_out tip.
		EngineLoop.RunFor(TimeOutManager.request_seconds + 1);

		Assert.True(Define.has_call_back);
		Assert.Equal(tip("time_out"), Common.last_tip);
		// 1052 gets an empty reply again, so later deletes through this server do not meet the
		// error.
		server.SetReply(1052, w => { });
	}

	static PVP_info_manager open_arena_log()
	{
		// Arena mode is set and target 7, named Rival, is stored in pvp_target_Data and chosen as
		// the current target. The panel built by Boot.panel reads its header from these, and each
		// test that opens the panel destroys it at the end.
		Define.pvp_mode = Define.PVP_Mode.Arena;
		Pvp_target_Data target = new Pvp_target_Data();
		target.ID = 7;
		target.RoleName = "Rival";
		Game_Data.pvp_target_Data[7] = target;
		Game_Data.pvp_target_id = 7;
		return Boot.panel<PVP_info_manager>();
	}

	[Fact]
	public void Pvp_log_shows_the_battle_records()
	{
		start();
		PVP_info_manager log = open_arena_log();

		// The header pairs the tribe's name with the target's RoleName, each in its own colour
		// tag.
		Assert.Equal("<color=#260303>" + Game_Data.tribe.name + "</color> against <color=#570000>Rival</color>", log.show_info.text);
		string header = log.show_info.text;
		// 25 round lines are appended after the header.
		for (int i = 1; i <= 25; i++) {
			log.show_text("\nround " + i);
		}
		// Of the header and the 25 rounds, only rounds 5 to 25 remain, 21 lines in order; the
		// header and rounds 1 to 4 were dropped from the front.
		Assert.DoesNotContain(header, log.show_info.text);
		Assert.StartsWith("\nround 5\n", log.show_info.text);
		Assert.EndsWith("\nround 25", log.show_info.text);
		UnityEngine.Object.Destroy(log.gameObject);
	}

	[Fact]
	public void Pausing_mid_arena_fight_sends_the_result_and_leaves_the_fight()
	{
		GameServerStandIn server = start();
		server.SetReply(1058, w => { });
		PVP_info_manager log = open_arena_log();
		// The arena army is built from heroes 1, 2 and 3, and each HeroData takes its hero's type
		// and level.
		Game_Data.the_arena_hero_index = new List<int> { 1, 2, 3 };
		Game_Data.pvp_army_data = new Pvp_Army_Data();
		foreach (int i in Game_Data.the_arena_hero_index) {
			Model.DataModel.HeroData hd = new Model.DataModel.HeroData();
			hd.HeroType = Game_Data.heroes[i].type;
			hd.Level = Game_Data.heroes[i].level;
			Game_Data.pvp_army_data.herodata.Add(hd);
		}
		// All three of mine still stand, one of the enemy's: the enemy falls under 30% of the power.
		Singleton<FightManager>.GetInstance().mineGroup.core_creature = 3;
		Singleton<FightManager>.GetInstance().enemyGroup.core_creature = 1;
		int results = sent(server, 1058);

		// Pausing sends the fight result at once, before any engine step, with the target's id.
		EngineLoop.SendApplicationPause(true);

		Assert.Equal(results + 1, sent(server, 1058));
		// Whatever Debug_and_Test.pickle() returns is sent as win and also stored in the target's
		// WinDetailInfo.
		Assert.Equal(Debug_and_Test.pickle().ToString(), server.LastRequest(1058).Params["win"]);
		Assert.Equal("7", server.LastRequest(1058).Params["ID"]);
		Assert.Equal(Debug_and_Test.pickle(), Game_Data.pvp_target_Data[7].WinDetailInfo);
		// The game leaves the fight for Op_Menu while the result's reply is still pending.
		Assert.Equal(Define.UI_submenu.Op_Menu, UI_Root_manager.get_current_ui());
		Assert.False(Define.has_call_back);

		// One step lets the reply land.
		EngineLoop.Step();
		Assert.True(Define.has_call_back);

		// Resuming sends no second result.
		EngineLoop.SendApplicationPause(false);
		Assert.Equal(results + 1, sent(server, 1058));
		UnityEngine.Object.Destroy(log.gameObject);
	}

	[Fact]
	public void Hero_rename_sends_the_new_name_and_refuses_empty_and_banned_names()
	{
		GameServerStandIn server = start();
		server.SetReply(1013, w => { });
		Hero hero = Game_Data.heroes[2];
		hero.name = "Old";
		string shown = null;
		ChangeName_popmenu_manager pop = Define.UI_Root_mngr.open_popmenu_and_get_manager<ChangeName_popmenu_manager>(Define.UI_popmenu.ChangeName_popmenu);
		// init binds the popup to hero 2, whose name starts as "Old".
		pop.init(hero);
		// The callback copies hero.name when it runs, so the later check proves the name was
		// changed before the callback.
		pop.SureCallback = () => shown = hero.name;
		int renames = sent(server, 1013);

		// Each attempt calls input_change and then sure_click, as typing and confirming would; an
		// empty input gives changename_null.
		pop.input_change();
		pop.sure_click();
		Assert.Equal(tip("changename_null"), Common.last_tip);

		// "Badmin" is refused with dirty_speech_tip, and "Bad name!" below is refused with
		// changename_illegal.
		pop.input.text = "Badmin";
		pop.input_change();
		pop.sure_click();
		Assert.Equal(tip("dirty_speech_tip"), Common.last_tip);

		pop.input.text = "Bad name!";
		pop.input_change();
		pop.sure_click();
		Assert.Equal(tip("changename_illegal"), Common.last_tip);
		// None of the three refused names reached the server.
		Assert.Equal(renames, sent(server, 1013));

		pop.input.text = "Brave";
		pop.input_change();
		pop.sure_click();
		// One step lets the 1013 reply land.
		EngineLoop.Step();

		Assert.Equal(renames + 1, sent(server, 1013));
		// The hero is sent as HeroId "2" with name "Brave". On success the name is set, the
		// callback sees it, the popup closes and no reply is pending.
		Assert.Equal("2", server.LastRequest(1013).Params["HeroId"]);
		Assert.Equal("Brave", server.LastRequest(1013).Params["name"]);
		Assert.Equal("Brave", hero.name);
		Assert.Equal("Brave", shown);
		Assert.False(pop.gameObject.activeSelf);
		Assert.True(Define.has_call_back);
	}

	[Fact]
	public void God_change_sends_slot_and_god_then_refreshes_the_gods_screen_and_cancel_leaves_it()
	{
		GameServerStandIn server = start();
		server.SetReply(1016, w => { });
		// Slot 0 holds god 4, and slots 1 and 2 hold -1; slot 1's image stays hidden while it
		// holds -1.
		Game_Data.current_gods = new List<int> { 4, -1, -1 };
		try {
			// The gods screen as the army hub's button opens it.
			int max_level = Game_Data.MaxMapLevel[0];
			Game_Data.MaxMapLevel[0] = 5;
			Army_menu_manager army = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Army_menu_manager>(Define.UI_submenu.Army_Menu);
			EngineLoop.Step();
			MyButton.Get(army.btn_list[3]).OnPointerClick();
			Game_Data.MaxMapLevel[0] = max_level;
			Gods_menu_manager gods = Define.UI_Root_mngr.get_current_menu_manager<Gods_menu_manager>();
			gods.refresh(true);
			Assert.False(gods.god_slot_img_list[1].gameObject.activeSelf);
			int changes = sent(server, 1016);

			Change_god_popmenu pop = Define.UI_Root_mngr.open_popmenu_and_get_manager<Change_god_popmenu>(Define.UI_popmenu.Change_god_popmenu);
			// init(1, 5) aims the popup at slot 1 and god 5. unchange closes it with no request
			// and no change to current_gods or the slot image.
			pop.init(1, 5);
			pop.unchange();

			Assert.False(pop.gameObject.activeSelf);
			Assert.Equal(changes, sent(server, 1016));
			Assert.Equal(new List<int> { 4, -1, -1 }, Game_Data.current_gods);
			Assert.False(gods.god_slot_img_list[1].gameObject.activeSelf);

			pop = Define.UI_Root_mngr.open_popmenu_and_get_manager<Change_god_popmenu>(Define.UI_popmenu.Change_god_popmenu);
			pop.init(1, 5);
			// change sends Index "1", GodId "5" and IsClear "2". After the reply, slot 1 holds god
			// 5, the gods screen stays current and the slot image is shown.
			pop.change();
			EngineLoop.Step();

			ServerRequest request = server.LastRequest(1016);
			Assert.Equal(new[] { "1", "5", "2" }, new[] { request.Params["Index"], request.Params["GodId"], request.Params["IsClear"] });
			Assert.Equal(new List<int> { 4, 5, -1 }, Game_Data.current_gods);
			Assert.Equal(Define.UI_submenu.Gods_Menu, UI_Root_manager.get_current_ui());
			Assert.True(gods.god_slot_img_list[1].gameObject.activeSelf);
			// The sprite name is "god_" plus the icon_index that Base_Data.god gives for the type
			// of Game_Data.gods[5].
			Assert.Equal("god_" + Base_Data.god[Game_Data.gods[5].type].icon_index, gods.god_slot_img_list[1].sprite.name);
			Assert.False(pop.gameObject.activeSelf);
			Assert.True(Define.has_call_back);
		} finally {
			// The slots and god buffs are reset even when a check fails, so later tests start from
			// the same gods.
			Game_Data.current_gods = new List<int> { 4, -1, -1 };
			Game_Data.reset_god_buffs();
		}
	}

	[Fact]
	public void Clan_donation_takes_gold_once_a_day_and_diamonds_and_raises_the_contribution()
	{
		GameServerStandIn server = start();
		// The reply's two ints, 3 and 120, are the fields that the network tests read as clan
		// level and contribution.
		server.SetReply(1145, w => { w.writeInt(3); w.writeInt(120); });
		Clan_Member me = new Clan_Member();
		// The member entry carries the tribe's name; it is the entry whose contribution this test
		// checks.
		me.name = Game_Data.tribe.name;
		Game_Data.my_clan.member_list = new List<Clan_Member> { me };
		Game_Data.my_clan.can_contribute_gold = true;
		int gold = Game_Data.tribe.gold, diamond = Game_Data.tribe.diamond;
		try {
			// With 40000 gold the gold donation is refused with notenough_gold and nothing is
			// sent. With 60000 gold it goes through and leaves 10000, so it costs 50000.
			Game_Data.tribe.gold = 40000;
			Game_Data.tribe.diamond = 30;
			int donations = sent(server, 1145);
			Clan_Contribute_popmenu pop = Define.UI_Root_mngr.open_popmenu_and_get_manager<Clan_Contribute_popmenu>(Define.UI_popmenu.Clan_Contribute_popmenu);

			pop.contribute_gold();
			Assert.Equal(tip("notenough_gold"), Common.last_tip);
			Assert.Equal(donations, sent(server, 1145));

			Game_Data.tribe.gold = 60000;
			pop.contribute_gold();
			EngineLoop.Step();
			Assert.Equal("1", server.LastRequest(1145).Params["type"]);
			Assert.Equal(10000, Game_Data.tribe.gold);
			Assert.Equal("10000", Define.UI_Root_mngr.gold_text.text);
			// The player's member entry now reads a contribution of 10.
			Assert.Equal(10, me.contribution);
			Assert.False(Game_Data.my_clan.can_contribute_gold);
			Assert.Equal(tip("clan_success"), Common.last_tip);
			Assert.False(pop.gameObject.activeSelf);

			pop = Define.UI_Root_mngr.open_popmenu_and_get_manager<Clan_Contribute_popmenu>(Define.UI_popmenu.Clan_Contribute_popmenu);
			Game_Data.tribe.gold = 60000;
			pop.contribute_gold();
			// Even with enough gold, a second gold donation is refused with
			// clan_contribute_gold_yet and sends nothing, because can_contribute_gold is now
			// false.
			Assert.Equal(tip("clan_contribute_gold_yet"), Common.last_tip);
			Assert.Equal(donations + 1, sent(server, 1145));

			// The diamond donation takes 20 of the 30 diamonds and raises the contribution from 10
			// to 60.
			pop.contribute_diamond();
			EngineLoop.Step();
			Assert.Equal("2", server.LastRequest(1145).Params["type"]);
			Assert.Equal(10, Game_Data.tribe.diamond);
			Assert.Equal(60, me.contribution);

			pop = Define.UI_Root_mngr.open_popmenu_and_get_manager<Clan_Contribute_popmenu>(Define.UI_popmenu.Clan_Contribute_popmenu);
			// With 10 diamonds left, under the 20 a donation takes, the donation is refused with
			// notenough_diamond; it sends nothing and takes nothing.
			pop.contribute_diamond();
			Assert.Equal(tip("notenough_diamond"), Common.last_tip);
			Assert.Equal(donations + 2, sent(server, 1145));
			Assert.Equal(10, Game_Data.tribe.diamond);
			Define.UI_Root_mngr.close_popmenu();
		} finally {
			// Gold and diamonds return to their values from before the test, even when a check
			// fails.
			Game_Data.tribe.gold = gold;
			Game_Data.tribe.diamond = diamond;
		}
	}

	[Fact]
	public void New_player_tabs_light_the_chosen_tab_and_go_back_where_they_were_opened_from()
	{
		start();
		Xinyang_menu_manager tabs = Boot.panel<Xinyang_menu_manager>();

		// Each tab has a light object and a dark object, with one of the two active; the panel
		// opens with tab 0 lit and tab 1 dark.
		Assert.Equal(new[] { true, false }, tabs.top_togo_light_list.Select(t => t.activeSelf));
		Assert.Equal(new[] { false, true }, tabs.top_togo_dark_list.Select(t => t.activeSelf));

		// Choosing tab 1 swaps both lists.
		tabs.top_togo_btn_click(1);
		Assert.Equal(new[] { false, true }, tabs.top_togo_light_list.Select(t => t.activeSelf));
		Assert.Equal(new[] { true, false }, tabs.top_togo_dark_list.Select(t => t.activeSelf));

		// With no target menu set, back goes to Op_Menu; set_toMenuType changes where back goes.
		tabs.back();
		Assert.Equal(Define.UI_submenu.Op_Menu, UI_Root_manager.get_current_ui());

		tabs.set_toMenuType(Define.UI_submenu.pvp_main_menu);
		tabs.back();
		Assert.Equal(Define.UI_submenu.pvp_main_menu, UI_Root_manager.get_current_ui());
		UnityEngine.Object.Destroy(tabs.gameObject);
	}
}
