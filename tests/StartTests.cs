/*
 * Tests what the game start brings up: Boot.Start loads every table, seeds the new game, logs in
 * and opens the home screen. It also records values that the later facts check: gold, diamonds,
 * the requests sent and the submenu shown. The facts share static state in Boot, Define, Game_Data
 * and the chat singleton, so the start must run before the others. They advance the game with
 * EngineLoop and script replies through the server object from Server.get().
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using drarevik;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The start's tests run first, on what the start brought up; the other tests change it.
[assembly: TestCollectionOrderer("StartTestsFirst", "Game.Tests")]

public class StartTestsFirst : ITestCollectionOrderer
{
	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
	{
		// Collections whose display name ends in " StartTests" get key 0 and all others get key 1,
		// so StartTests sorts first and the rest keep alphabetical order.
		return collections.OrderBy(c => c.DisplayName.EndsWith(" StartTests") ? 0 : 1).ThenBy(c => c.DisplayName);
	}
}

public class StartTests
{
	[Fact]
	public void Start_loads_every_table_seeds_a_new_game_logs_in_and_opens_the_home_screen()
	{
		UI_Root_manager ui_root = Boot.Start();

		Assert.True(ui_root.is_started);
		foreach (string name in Base_Data.table_names) {
			Assert.True(File.Exists(Application.streamingAssetsPath + "/" + name + ".csv"), name);
			// Each table needs a CSV in streaming assets and at least one loaded row, and the
			// table name is the failure message.
			Assert.True(ui_root.loaded_rows[name] > 0, name);
		}
		Assert.Equal(90000, Boot.gold_after_start);
		Assert.Equal(30000, Boot.diamond_after_start);
		Assert.Equal(104, Game_Data.heroes[1].type);
		// The list must match exactly, so the start has to send these requests in this order.
		Assert.Equal(new List<int> { 1104, 1128, 1162, 1163, 1153, 1302 }, Boot.sent_at_start);
		Assert.Equal(Define.UI_submenu.Op_Menu, Boot.ui_after_start);
		Assert.False(ui_root.blocker.activeSelf);
	}

	[Fact]
	public void Login_lights_the_home_dots_from_1104_shows_the_clan_button_and_the_roles_name()
	{
		Op_menu_manager op = Boot.home();
		Assert.True(op.sign_in_tip.activeSelf);		// not signed in today
		Assert.True(op.mail_tip.activeSelf);
		Assert.True(op.friend_tip.activeSelf);
		Assert.True(op.lucky_tip.activeSelf);
		Assert.True(Define.is_clan_avaliable);
		Assert.True(op.clan_btn.activeSelf);
		Assert.Equal("Aki", op.nameText.text);
	}

	[Fact]
	public void Chat_starts_with_the_login_on_a_wide_channel_and_carries_world_messages()
	{
		ChatManager chat = ChatManager.GetInstance();
		// Fails if chat has not reported login within the limit of 10 passed to RunUntil.
		Assert.True(EngineLoop.RunUntil(() => chat.getLoginState(), 10));
		int own = 0;
		// Counts only successful sends of our own; the received world message must not raise it,
		// hence the expected 1.
		chat.observer.SendMsgSuccCallBack = () => own++;

		chat.sendChatMsg("hello world");
		DrareVik.receive_text("acc-2", "Other", "world-channel", "hi all", string.Empty);
		EngineLoop.Run(3);

		Assert.Equal(new List<string> { "hello world", "hi all" }, chat.observer.ChatDataList.ConvertAll(d => d.data));
		// The last entry of ChatIndexList indexes ChatDataList, so the newest shown message is the
		// one from the other sender.
		Assert.Equal("Other", chat.observer.ChatDataList[chat.observer.ChatIndexList[chat.observer.ChatIndexList.Count - 1]].sender);
		Assert.Equal(1, own);
	}

	[Fact]
	public void Activities_show_the_rows_the_login_brought_and_the_score_shop_exchanges_one()
	{
		GameServerStandIn server = Server.get();
		// The reply is set before the menu switch so that the request the switch sends gets
		// answered.
		server.SetReply(1120, w => { w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
		Define.has_call_back = true;
		Boot.home().switch_to_activity_menu();
		Assert.True(EngineLoop.RunUntil(() => Define.has_call_back, 30));
		EngineLoop.Run(1);
		Huodong_popmenu_manager pop = Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu);
		// Closing popups in finally keeps a failed assert from leaving a popup open for later
		// tests.
		try {
			// The festival runs: its tab comes first, with its texts.
			Assert.True(pop.jieri_mngr.gameObject.activeInHierarchy);
			Assert.Equal("Lantern Festival", pop.jieri_mngr.GetComponentsInChildren<Liberty_Bg>()[0].title_top.text);
			Assert.Single(pop.jieri_mngr.GetComponentsInChildren<festival_reward_item>());
			pop.denglu(null);
			activity_item_small[] login_rows = pop.denglu_mngr.GetComponentsInChildren<activity_item_small>();
			Assert.Equal(3, login_rows.Length);
			Assert.Equal("30", login_rows[1].amount_list[0].text);
			Assert.True(login_rows[0].get_btn.activeSelf);
			pop.meiri(null);
			activity_item_small[] top_up_rows = pop.meiri_mngr.GetComponentsInChildren<activity_item_small>();
			Assert.Equal(2, top_up_rows.Length);
			Assert.Equal("300", top_up_rows[1].amount_list[0].text);
			Assert.True(top_up_rows[0].get_btn.activeSelf);
		} finally {
			Define.UI_Root_mngr.close_all_popmenus();
		}

		Score_Shop_manager shop = Boot.panel<Score_Shop_manager>();
		score_element[] sales = shop.container_trans.GetComponentsInChildren<score_element>();
		Assert.Equal(3, sales.Length);
		Assert.Equal("100", shop.total_score.text);
		int gold = Game_Data.tribe.gold;
		server.SetReply(Net.NetType.kExchangeByScore, w => { });
		MyButton.Get(sales[0].btn).OnPointerClick();
		Assert.True(EngineLoop.RunUntil(() => Define.has_call_back, 30));
		Assert.Equal("11", server.LastRequest(Net.NetType.kExchangeByScore).Params["ID"]);
		Assert.Equal(gold + 500, Game_Data.tribe.gold);
		// The total score drops from 100 to 70, so the first sale costs 30 score for 500 gold.
		Assert.Equal("70", shop.total_score.text);
		// Removes the panel so later tests do not find it.
		UnityEngine.Object.Destroy(shop.gameObject);
	}
}
