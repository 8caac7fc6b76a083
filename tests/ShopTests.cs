// The shop, the score shop, the diamond and activity purchases, phone binding and the store
// sign-in, driven through the screens' own buttons against the server stand-in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Every test starts here. PassportUrl is pointed at the game URL so passport requests such as
	/// 10011, 10013 and 10017 reach the same test server. has_call_back is set true and
	/// is_purchasing false so no request lock or purchase flag carries over from an earlier test.
	/// </summary>
	static GameServerStandIn server()
	{
		Boot.Start();
		GameServerStandIn s = Server.get();
		GameSetting.PassportUrl = GameSetting.GameHttpUrl;
		Define.has_call_back = true;
		Define.is_purchasing = false;
		return s;
	}

	// Runs frames until the pending request's callback released the lock.
	static void answered()
	{
		// has_call_back goes false while a request is pending and true once its callback ran. If
		// the limit passes first, the test fails and the message carries Net.Instance.LastError.
		Assert.True(EngineLoop.RunUntil(() => Define.has_call_back, 30), "no answer: " + Net.Instance.LastError);
	}

	static void click(GameObject go)
	{
		// Goes through MyButton's pointer-click path, the same one a tap takes, so the button's
		// own handler and its checks run.
		MyButton.Get(go).OnPointerClick();
	}

	// The store SDK's message to a script (as the engine delivers it), private handlers included.
	static void sdk(object target, string method, string arg)
	{
		// NonPublic is included because some SDK handlers are private. A misspelt method name
		// makes GetMethod return null and the Invoke call throw.
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, new object[] { arg });
	}

	// 1037: a discounted material for gold, a fish for diamonds bought once before, a totem for gold.
	static void write_1037(ReplyWriter w)
	{
		// Each record is five ints and then a discount double. Prices are not in the reply, so
		// they come from the client's own tables. The second record is the only one whose last int
		// is 1, and the test expects its 10-diamond price shown as 12.
		int[][] slots = { new[] { 1, 1, 1, 1, 0 }, new[] { 2, 3, 3, 2, 1 }, new[] { 3, 2, 1, 1, 0 } };
		// With 0.5, the first slot's 100 gold is quoted as 50 and its badge reads "50%". A value
		// of 1 means no discount.
		double[] discount = { 0.5, 1, 1 };
		Program.records(w, 3, (r, i) => {
			foreach (int v in slots[i]) r.writeInt(v);
			r.writeDouble(discount[i]);
		});
		// These two values come after the record list, so the reader takes them only once it has
		// read all three records.
		w.writeDouble(3600);
		w.writeInt(0);
	}

	// The shop as the home screen's button opens it past stage 4-1: 1037, then 1034, then the shop.
	static Shop_menu_manager open_shop(GameServerStandIn s)
	{
		s.SetReply(1037, write_1037);
		s.SetReply(1034, Server.write_1034);
		// Cleared so that opening the shop goes through the 1037 and 1034 replies set above.
		Define.has_shop_data_init = false;
		int max_level = Game_Data.MaxMapLevel[0];
		// The level is raised only for the opening, matching the stage 4-1 condition in the
		// comment, and is put back right after so later tests see the old value.
		Game_Data.MaxMapLevel[0] = 5;
		Boot.home().switch_to_shop_menu();
		Assert.True(EngineLoop.RunUntil(() => UI_Root_manager.get_current_ui() == Define.UI_submenu.Shop_menu, 30), "no shop: " + Net.Instance.LastError);
		Game_Data.MaxMapLevel[0] = max_level;
		// One more frame after the shop becomes current, before its manager and lists are read.
		EngineLoop.Step();
		return Define.UI_Root_mngr.get_current_menu_manager<Shop_menu_manager>();
	}
	static Shop_popomenu_manager shop_popmenu()
	{
		// Returns the confirm popup that the last slot click opened. The tests call sure() on it
		// as its confirm button would.
		return Define.UI_Root_mngr.open_popmenu_and_get_manager<Shop_popomenu_manager>(Define.UI_popmenu.shangcheng_popmenu);
	}

	[Fact]
	public void Black_market_lists_1037_buys_with_1038_and_a_paid_refresh_charges_the_next_tier()
	{
		GameServerStandIn s = server();
		Shop_menu_manager shop = open_shop(s);
		List<shopitem> slots = shop.black_market_contaner.item_list;

		// Slot 0: 100 base times 0.5 gives 50. Slot 2's 1000 gold is shown with a thousands
		// separator.
		Assert.Equal("50", slots[0].offcostText.text);
		Assert.Equal("100", slots[0].basecostText.text);
		Assert.Equal("50%", slots[0].offcountText.text);
		Assert.True(slots[0].DisCountObj.activeSelf);
		Assert.Equal("12", slots[1].cost.text);		// 10 diamonds, +20% for the one earlier buy
		Assert.Same(shop.diamon_icon, slots[1].costImg.sprite);
		Assert.Equal("1,000", slots[2].cost.text);
		Assert.True(shop.black_market_contaner.zuanshiRestObj.activeSelf);

		// Too little gold for the slot is refused before sending.
		int gold = Game_Data.tribe.gold;
		int stock = Game_Data.warehouse_stock.materials[1];
		// An empty reply is set first so the real purchase below gets an answer. The refused click
		// must still leave no 1038 request on record.
		s.SetReply(1038, w => { });
		// 49 is one gold short of the 50 quote, so sure() stops at the gold check.
		Game_Data.tribe.gold = 49;
		click(slots[0].gameObject);
		shop_popmenu().sure();
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "notenough_gold"), Common.last_tip);
		Assert.Null(s.LastRequest(1038));
		Game_Data.tribe.gold = gold;
		click(slots[0].gameObject);
		Assert.Equal("50", shop_popmenu().cost_text.text);
		shop_popmenu().sure();
		answered();
		// "1" is the first int of the first 1037 record.
		Assert.Equal("1", s.LastRequest(1038).Params["ID"]);
		Assert.Equal(gold - 50, Game_Data.tribe.gold);
		Assert.Equal(stock + 1, Game_Data.warehouse_stock.materials[1]);
		// After the buy the discount is gone: 100 plus 10% gives 110.
		Assert.Equal("110", slots[0].cost.text);	// full price now, +10% for the buy
		Assert.False(slots[0].DisCountObj.activeSelf);

		// The paid refresh quotes tier 1 (10 diamonds); too few diamonds are refused before sending.
		s.SetReply(1084, write_1037_slots);
		// 5 diamonds is below the 10 quoted for the first tier.
		Game_Data.tribe.diamond = 5;
		shop.diamon_rest_click();
		Tip_popmenu tip = Define.UI_Root_mngr.open_popmenu_and_get_manager<Tip_popmenu>(Define.UI_popmenu.Tip_popmenu);
		Assert.Contains("10", tip.content_text.text);
		tip.sure();
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "notenough_diamond"), Common.last_tip);
		Assert.Null(s.LastRequest(1084));

		Game_Data.tribe.diamond = 100;
		shop.diamon_rest_click();
		Define.UI_Root_mngr.open_popmenu_and_get_manager<Tip_popmenu>(Define.UI_popmenu.Tip_popmenu).sure();
		answered();
		// 100 minus the 10 for tier 1. The refreshed slot is now 200 at half price, so it reads
		// 100.
		Assert.Equal(90, Game_Data.tribe.diamond);
		Assert.Equal(1, Game_Data.DailyFreashCount);
		Assert.Equal("100", slots[0].offcostText.text);

		// The next paid refresh costs tier 2.
		shop.diamon_rest_click();
		Define.UI_Root_mngr.open_popmenu_and_get_manager<Tip_popmenu>(Define.UI_popmenu.Tip_popmenu).sure();
		answered();
		// 90 minus 20: the second refresh of the day costs twice the first.
		Assert.Equal(70, Game_Data.tribe.diamond);
		// Clears what this test set on the shared server, so the next test starts with no recorded
		// requests.
		s.Clear();
	}

	// 1084: the refilled market, the material now at 200 gold half off.
	static void write_1037_slots(ReplyWriter w)
	{
		// Only one slot comes back. With discount 0.5 the test expects it quoted at 100.
		Program.records(w, 1, (r, i) => { r.writeInt(1); r.writeInt(1); r.writeInt(2); r.writeInt(1); r.writeInt(0); r.writeDouble(0.5); });
	}

	[Fact]
	public void Seeds_and_items_are_bought_with_1036_a_seed_shows_the_harvest_message()
	{
		GameServerStandIn s = server();
		Shop_menu_manager shop = open_shop(s);
		shopitem carrot = shop.seed_contaner.item_list[0];
		Assert.Equal(501, carrot.id);
		Assert.Equal("500", carrot.cost.text);

		int gold = Game_Data.tribe.gold;
		// The reply string becomes the harvest message shown for a seed.
		s.SetReply(1036, w => w.writeString("carrot x3"));
		click(carrot.gameObject);
		shop_popmenu().sure();
		answered();
		Assert.Equal("501", s.LastRequest(1036).Params["ID"]);
		Assert.True(shop.harvestAnim.gameObject.activeSelf);
		Assert.Equal("carrot x3", shop.harvestAnim.info_text.text);
		Assert.Equal(gold - 500, Game_Data.tribe.gold);
		Assert.Equal(gold - 500 + "", Define.UI_Root_mngr.gold_text.text);
		// The shop's scroll is enabled again once the seed buy is done.
		Assert.True(shop.mask_rect.GetComponent<ScrollRect>().enabled);	// the field tutorial is over

		// item 2: 2 diamonds for a pack of 3
		shopitem item = shop.item1_contaner.item_list[0];
		Assert.Equal("3", shop.item1_contaner.item_count_list[0].text);
		int diamond = Game_Data.tribe.diamond;
		int owned;
		// TryGetValue leaves owned at 0 when item 2 is not in stock, so owned + 3 holds either
		// way.
		Game_Data.warehouse_stock.items.TryGetValue(2, out owned);
		// An empty reply string leads to the generic shop_buy_succ tip, not the harvest message.
		s.SetReply(1036, w => w.writeString(""));
		click(item.gameObject);
		shop_popmenu().sure();
		answered();
		Assert.Equal("2", s.LastRequest(1036).Params["ID"]);
		Assert.Equal(diamond - 2, Game_Data.tribe.diamond);
		Assert.Equal(owned + 3, Game_Data.warehouse_stock.items[2]);
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "shop_buy_succ"), Common.last_tip);
		s.Clear();
	}

	[Fact]
	public void Diamond_packs_list_1034_and_only_the_first_buy_of_a_pack_pays_the_bonus()
	{
		GameServerStandIn s = server();
		Shop_menu_manager shop = open_shop(s);
		// Only pack 1 was written with the bought flag 0 in write_1034, so only its first-purchase
		// tip shows.
		Assert.True(shop.diamond_purchase.first_purchase_tip[0].activeSelf);
		Assert.Equal(Language_manager.get_value(Define.string_type.Ui, "ui_shop_0"), shop.diamond_purchase.bouns_txt_list[0].text);
		Assert.False(shop.diamond_purchase.first_purchase_tip[1].activeSelf);

		// The gold shop tab opens its page, whose back returns to the shop.
		shop.shop_type_btn_click(0);
		Define.UI_Root_mngr.get_current_menu_manager<ShopJinbi_menu_manager>().back();
		Assert.Equal(Define.UI_submenu.Shop_menu, UI_Root_manager.get_current_ui());
		// The diamond tab sends a request, so it waits for the answer before the page is read.
		shop.shop_type_btn_click(1);
		answered();
		ShopZuanshi_menu_manager packs = Define.UI_Root_mngr.get_current_menu_manager<ShopZuanshi_menu_manager>();
		Assert.Equal(Define.UI_submenu.ShopZuanshi_menu, UI_Root_manager.get_current_ui());
		shop_item first = packs.grid_rect.GetComponentsInChildren<shop_item>()[0];
		Assert.Equal("60" + Language_manager.get_value(Define.string_type.Item, "diamond_name"), first.nameText.text);
		Assert.Equal("pack 1", first.infoText.text);
		// Pack 1's price is 60 / 10 as write_1034 computes it.
		Assert.Equal("6", first.spriceText.text);

		int diamond = Game_Data.tribe.diamond;
		s.SetReply(Net.NetType.kBuyDiamond, w => { });
		click(first.ButtonObj);
		// This click comes while the first purchase is still pending and is dropped, so the
		// recorded DiamondID stays "1".
		click(packs.grid_rect.GetComponentsInChildren<shop_item>()[1].ButtonObj);	// before the reply
		answered();
		Assert.Equal("1", s.LastRequest(Net.NetType.kBuyDiamond).Params["DiamondID"]);
		// 60 diamonds plus a 60 first-buy bonus gives 120. The second buy of the same pack adds
		// only 60, for 180 in all.
		Assert.Equal(diamond + 120, Game_Data.tribe.diamond);
		click(first.ButtonObj);
		answered();
		Assert.Equal(diamond + 180, Game_Data.tribe.diamond);
		s.Clear();
	}

	// 1302: 100 points; 500 gold for 30, 20 faith for 40, one item 2 for 200.
	static void write_1302(ReplyWriter w, int count)
	{
		w.writeInt(100);
		string[] items = { "0_0_500", "8_0_20", "6_2_1" };
		int[] cost = { 30, 40, 200 };
		// Sale IDs run 11, 12, 13. Each item string and its cost are written in the order given in
		// the comment above.
		Program.records(w, count, (r, i) => { r.writeInt(11 + i); r.writeString(items[i]); r.writeInt(cost[i]); });
		w.writeInt(0);
		w.writeInt(1000);
	}

	[Fact]
	public void Score_shop_exchanges_with_1303_refuses_short_score_and_drops_rows_when_the_list_shrinks()
	{
		GameServerStandIn s = server();
		s.SetReply(1302, w => write_1302(w, 3));
		// Sent directly rather than through a button; the score shop panel reads the data this
		// reply stored.
		Server.send(1302);
		Score_Shop_manager shop = Boot.panel<Score_Shop_manager>();
		GameObject page = shop.gameObject;

		score_element[] rows = shop.container_trans.GetComponentsInChildren<score_element>();
		Assert.Equal(3, rows.Length);
		Assert.Equal("100", shop.total_score.text);
		Assert.Equal("500", rows[0].amount.text);
		Assert.Same(Preload.getInstance().FaithSprite, rows[1].icon.sprite);

		int faith = Game_Data.tribe.faith;
		s.SetReply(Net.NetType.kExchangeByScore, w => { });
		click(rows[1].btn);
		// The second click comes before the first exchange is answered and is ignored, so the
		// request carries row 2's ID "12".
		click(rows[0].btn);	// before the reply: the pending exchange stays row 2's
		answered();
		Assert.Equal("12", s.LastRequest(Net.NetType.kExchangeByScore).Params["ID"]);
		// 100 points minus row 2's cost of 40 leaves 60.
		Assert.Equal(60, Game_Data.seed_score);
		Assert.Equal(faith + 20, Game_Data.tribe.faith);
		Assert.Equal("60", shop.total_score.text);

		s.Clear();
		// Row 3 costs 200 against 60 points, so it is refused with a tip and no request.
		click(rows[2].btn);
		Assert.Equal(Language_manager.get_value(Define.string_type.Ui, "ui_exchange_need_score"), Common.last_tip);
		Assert.Null(s.LastRequest(Net.NetType.kExchangeByScore));

		// The list shrinks to one sale: one row is left, and it exchanges that sale.
		s.SetReply(1302, w => write_1302(w, 1));
		Server.send(1302);
		// The page is turned off and on so it builds its rows again from the one-sale list.
		page.SetActive(false);
		page.SetActive(true);
		rows = shop.container_trans.GetComponentsInChildren<score_element>();
		Assert.Single(rows);
		s.SetReply(Net.NetType.kExchangeByScore, w => { });
		click(rows[0].btn);
		answered();
		Assert.Equal("11", s.LastRequest(Net.NetType.kExchangeByScore).Params["ID"]);
		// The new 1302 reply set the score back to 100. Exchanging sale 11 for 30 leaves 70.
		Assert.Equal(70, Game_Data.seed_score);
		page.SetActive(false);
		s.Clear();
	}

	/// <summary>
	/// The channels looped over in the unpaid-store test, each taking its own purchase path.
	/// </summary>
	static readonly Define.Channel_Type[] store_channels = {
		Define.Channel_Type.kMIStory, Define.Channel_Type.kVIVOStory, Define.Channel_Type.kTencentQQStory,
		Define.Channel_Type.kBaidu, Define.Channel_Type.kUC, Define.Channel_Type.kKoreaOneStore, Define.Channel_Type.kWideA
	};

	/// <summary>
	/// The channel is put back in finally, so a failed assertion inside run still leaves
	/// GameSetting.CHANNEL_TYPE as it was for later tests.
	/// </summary>
	static void with_channel(Define.Channel_Type channel, Action run)
	{
		Define.Channel_Type kept = GameSetting.CHANNEL_TYPE;
		GameSetting.CHANNEL_TYPE = channel;
		try { run(); } finally { GameSetting.CHANNEL_TYPE = kept; }
	}

	// The recharge popup's packs as the home screen's button opens them: 1034, then the popup.
	static Diamond_purchase recharge_packs(GameServerStandIn s)
	{
		s.SetReply(1034, Server.write_1034);
		Boot.home().switch_to_chongzhi_menu();
		answered();
		// chongzhi_popmenu_2 is the popup the home button opened; its purces list holds the pack
		// buttons.
		return Define.UI_Root_mngr.open_popmenu_and_get_manager<ChongZhi_popmenu_manager>(Define.UI_popmenu.chongzhi_popmenu_2).purces;
	}
	[Fact]
	public void Every_store_answers_unpaid_nothing_is_credited_and_the_lock_is_released()
	{
		GameServerStandIn s = server();
		Diamond_purchase dp = recharge_packs(s);
		s.Clear();
		Define.purchasing_id = "p|q|7";
		Activity_purchase ap = new GameObject("Activity_purchase").AddComponent<Activity_purchase>();
		string fails = Language_manager.get_value(Define.string_type.Ui, "tip_purchase_fails");
		int diamond = Game_Data.tribe.diamond;
		// Both counts are taken before the loop so only calls made during these purchases are
		// checked.
		int calls = AndroidJavaObject.calls.Count;
		int requested = IapSample.Ins().requested.Count;
		foreach (Define.Channel_Type channel in store_channels) {
			with_channel(channel, () => {
				click(dp.btns[2]);
				// The purchase holds the request lock from the click until the store answers.
				Assert.False(Define.has_call_back);
				answered();
				Assert.Equal(fails, Common.last_tip);
				Assert.False(Define.is_purchasing);
				Assert.False(Define.UI_Root_mngr.blocker.activeSelf);

				bool granted = false;
				ap.success_call_back = () => granted = true;
				// An activity purchase on the same channel. Its grant callback must not run for an
				// unpaid answer.
				ap.apply_buy_activity(7);
				answered();
				Assert.False(granted, channel.ToString());
			});
		}
		Assert.Equal(diamond, Game_Data.tribe.diamond);
		// The loop makes fourteen purchase attempts, two per channel; only two of them reach
		// IapSample.
		Assert.Equal(requested + 2, IapSample.Ins().requested.Count);
		Assert.Contains(AndroidJavaObject.calls.GetRange(calls, AndroidJavaObject.calls.Count - calls), c => c.method == "pay" && (string)c.args[0] == "128");
		// Unpaid answers never get as far as a server verification request.
		Assert.Empty(s.Requests);
	}

	[Fact]
	public void A_verified_receipt_credits_the_servers_diamonds_once()
	{
		GameServerStandIn s = server();
		Diamond_purchase dp = recharge_packs(s);
		// Each verification reply carries the diamonds to credit. These totals, not the pack
		// sizes, are what the test expects added.
		s.SetReply(1158, w => w.writeInt(600));
		s.SetReply(1160, w => w.writeInt(300));
		s.SetReply(1103, w => w.writeInt(60));
		int diamond = Game_Data.tribe.diamond;

		// one store: the store's receipt, checked by 1158
		with_channel(Define.Channel_Type.kKoreaOneStore, () => {
			IapSample.Ins().answer_next_paid("tx-1", "signed-1");
			click(dp.btns[0]);
			answered();
		});
		Assert.Equal("signed-1", s.LastRequest(1158).Params["signdata"]);
		// btns[0] is the 60-diamond pack, but 600 is credited, the amount the 1158 reply gave.
		Assert.Equal(diamond + 600, Game_Data.tribe.diamond);
		Assert.True(Game_Data.shop_diamon[1].isFirst);
		Assert.False(dp.first_purchase_tip[0].activeSelf);

		// the default path: the SDK's order, checked by 1103
		GameStatsManager.getInstance().answer_next_pay_paid("order-1");
		click(dp.btns[1]);
		answered();
		Assert.Equal("order-1", s.LastRequest(1103).Params["OrderInfo"]);
		// 600 plus 1103's 60 gives 660. Google's 1160 then adds 300, for 960.
		Assert.Equal(diamond + 660, Game_Data.tribe.diamond);

		// Google: the SDK signs in, opens billing, finds no lost order, then the store hands over the receipt for 1160
		with_channel(Define.Channel_Type.kKoreaGoogle, () => {
			AndroidJavaObject.next_purchase_receipt = "receipt-json";
			click(dp.btns[1]);
			answered();
		});
		Assert.Equal("receipt-json", s.LastRequest(1160).Params["purchaseInfo"]);
		Assert.Equal(diamond + 960, Game_Data.tribe.diamond);

		// an activity pack: the caller's grant runs once
		int granted = 0;
		Activity_purchase ap = new GameObject("Activity_purchase").AddComponent<Activity_purchase>();
		// A counter rather than a flag, so a grant that ran twice would show as 2.
		ap.success_call_back = () => granted++;
		with_channel(Define.Channel_Type.kKoreaOneStore, () => {
			IapSample.Ins().answer_next_paid("tx-2", "signed-2");
			ap.apply_buy_activity(8);
			answered();
		});
		Assert.Equal(1, granted);
		Assert.Equal("tx-2", s.LastRequest(1158).Params["txid"]);
		s.Clear();
	}

	[Fact]
	public void Google_store_gets_the_packs_product_id_and_answers_unpaid()
	{
		GameServerStandIn s = server();
		Diamond_purchase dp = recharge_packs(s);
		s.Clear();
		int diamond = Game_Data.tribe.diamond, calls = AndroidJavaObject.calls.Count;
		// the SDK signs in, opens billing and finds no lost order, then the store answers unpaid
		with_channel(Define.Channel_Type.kKoreaGoogle, () => {
			click(dp.btns[1]);
			Assert.False(Define.has_call_back);
			answered();
		});
		// The product ID passed to the Google purchase call is "300zuan" for btns[1].
		Assert.Contains(AndroidJavaObject.calls.GetRange(calls, AndroidJavaObject.calls.Count - calls), c => c.method == "purchase" && (string)c.args[0] == "300zuan");
		Assert.Equal(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_fails"), Common.last_tip);
		Assert.False(Define.is_purchasing);
		Assert.False(Define.UI_Root_mngr.blocker.activeSelf);
		Assert.Equal(diamond, Game_Data.tribe.diamond);
		Assert.Empty(s.Requests);
		Define.UI_Root_mngr.close_all_popmenus();
	}

	[Fact]
	public void Lost_order_recovery_consumes_each_orders_own_product_id()
	{
		GameServerStandIn s = server();
		Diamond_purchase dp = recharge_packs(s);
		s.Clear();
		s.SetReply(1160, w => w.writeInt(0));
		// Recovery ends in a reload request; the error reply answers it without a full data set.
		s.SetError(1128, 5, "not answered here");	// the reload after recovery
		// the SDK's search before a purchase finds a paid order, verified by 1160, then one the store
		// already consumed, which is skipped
		AndroidJavaObject.lost_orders = "[{\"productId\":\"60zuan\",\"purchaseState\":0},{\"productId\":\"yueka\",\"purchaseState\":1}]";
		string done = Language_manager.get_value(Define.string_type.Tip, "cope_with_lost_bill");
		with_channel(Define.Channel_Type.kKoreaGoogle, () => {
			click(dp.btns[0]);
			Assert.True(EngineLoop.RunUntil(() => Common.last_tip == done, 30));
		});
		Assert.Single(s.Requests, r => r.ActionId == 1160);
		// Reads the private field by reflection. After both orders are walked, it holds the last
		// one's ID.
		Assert.Equal("yueka", typeof(Google_manager).GetField("currentProductId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Google_manager.Ins()));
		// The reload left a timer and the lock pending, and both are reset so the next test does
		// not inherit them.
		TimeOutManager.getInstance().stop_timer();
		Define.has_call_back = true;
		s.Clear();
	}

	// 1120 and 1163 with nothing running.
	static void empty_activities(GameServerStandIn s)
	{
		// Four zero ints for 1120 and six for 1163.
		s.SetReply(1120, w => { w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
		s.SetReply(1163, w => { w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); w.writeInt(0); });
	}

	[Fact]
	public void Recharge_popup_sends_1120_then_1163_where_the_channel_takes_it_and_opens_the_month_card_tab()
	{
		GameServerStandIn s = server();
		s.SetReply(1034, Server.write_1034);
		// 1034 is sent before the popup is opened directly, so its pack list and first-purchase
		// tip are filled in.
		Server.send(1034);
		empty_activities(s);
		UI_Root_manager ui = Define.UI_Root_mngr;
		ChongZhi_popmenu_manager recharge = ui.open_popmenu_and_get_manager<ChongZhi_popmenu_manager>(Define.UI_popmenu.chongzhi_popmenu, true, true, false);
		Assert.True(recharge.purces.first_purchase_tip[0].activeSelf);

		s.Clear();
		empty_activities(s);
		// On the default channel only 1120 is sent, and 1163 must stay unsent.
		recharge.buy_yuekai1();
		answered();
		Assert.NotNull(s.LastRequest(1120));
		Assert.Null(s.LastRequest(1163));
		Huodong_popmenu_manager huodong = ui.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu);
		Assert.True(huodong.yueka_mngr.gameObject.activeInHierarchy);
		ui.close_all_popmenus();

		with_channel(Define.Channel_Type.kWide, () => {
			recharge = ui.open_popmenu_and_get_manager<ChongZhi_popmenu_manager>(Define.UI_popmenu.chongzhi_popmenu, true, true, false);
			recharge.buy_yueka2();
			// On kWide the popup waits until 1163 is recorded and the lock is free, then the wide
			// activity popup opens on the month card tab.
			Assert.True(EngineLoop.RunUntil(() => s.LastRequest(1163) != null && Define.has_call_back, 30));
			huodong = ui.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu_wide);
			Assert.True(huodong.yueka_mngr.gameObject.activeInHierarchy);
		});
		ui.close_all_popmenus();
		s.Clear();
	}

	static Text_tip last_text_tip()
	{
		// Unity names an instantiated prefab with "(Clone)". The object is destroyed so the next
		// call finds the next tip. Destroy takes effect at the end of the frame, so the returned
		// component is still readable here.
		GameObject go = GameObject.Find("TextTip(Clone)");
		Text_tip tip = go.GetComponent<Text_tip>();
		UnityEngine.Object.Destroy(go);
		return tip;
	}

	[Fact]
	public void Phone_binding_requests_a_code_then_binds_and_refuses_a_bad_number_before_sending()
	{
		GameServerStandIn s = server();
		GameSetting.Instance.Pid = "pid-9";
		NetWriter.setSessionID("session-9");
		BindPhoneNub_popmenu bind = Boot.panel<BindPhoneNub_popmenu>();
		string illegal = Language_manager.get_value(Define.string_type.Tip, "phonenumber_illegal");

		// An empty number, an 11-digit number starting 128 and a 10-digit number are each refused
		// with the same tip and no request.
		foreach (string phone in new[] { "", "12812345678", "1381234567" }) {
			bind.userphone_input.text = phone;
			bind.user_input_change();
			bind.get_checkcode();
			Assert.Equal(illegal, last_text_tip().tip_text.text);
		}
		Assert.Empty(s.Requests);

		s.SetReply(10011, w => { });
		s.SetReply(10013, w => { });
		bind.userphone_input.text = "13812345678";
		bind.user_input_change();
		bind.get_checkcode();
		answered();
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "checkcode"), last_text_tip().tip_text.text);
		ServerRequest code = s.LastRequest(10011);
		Assert.Equal("BindVerificationCode", code.Params["Handler"]);
		Assert.Equal("pid-9", code.Params["PassportId"]);
		Assert.Equal("13812345678", code.Params["Mobile"]);
		// Sid is sent empty while NetWriter still holds "session-9".
		Assert.Equal("", code.Params["Sid"]);
		Assert.Equal("session-9", NetWriter.SessionID);

		bind.checkcode_input.text = "204816";
		bind.checkcode_input_change();
		bind.sure_click();
		answered();
		ServerRequest bound = s.LastRequest(10013);
		Assert.Equal("BindPhone", bound.Params["Handler"]);
		Assert.Equal("204816", bound.Params["Code"]);
		Assert.Equal("13812345678", bound.Params["Mobile"]);
		Assert.Equal(Language_manager.get_value(Define.string_type.Tip, "bindphonenum_succ"), last_text_tip().tip_text.text);
		s.Clear();
	}

	[Fact]
	public void Store_sign_in_answers_through_the_stand_in_and_sends_10017_with_the_account()
	{
		GameServerStandIn s = server();
		s.SetReply(10017, w => { });
		Zaldevex_manager zaldevex = Zaldevex_manager.Ins();

		// no account: back to the login scene
		Application.loadedLevelName = "";
		zaldevex.login(r => { });
		EngineLoop.Step();
		Assert.Equal("new_game", Application.loadedLevelName);
		Assert.Null(s.LastRequest(10017));

		Application.loadedLevelName = "login";
		bool signed_in = false;
		// The SDK's reply is split on commas, and the first two parts become FB_Session and
		// FB_UID.
		AndroidJavaObject.login_reply = "sess-1,uid-1,0";
		zaldevex.login(r => signed_in = true);
		EngineLoop.Step();
		Define.has_call_back = false;
		Assert.True(EngineLoop.RunUntil(() => signed_in, 30));
		ServerRequest sent = s.LastRequest(10017);
		Assert.Equal("0084", sent.Params["RetailID"]);
		Assert.Equal("uid-1", sent.Params["FB_UID"]);
		Assert.Equal("sess-1", sent.Params["FB_Session"]);

		// the second SDK's message is "sid,uid" too
		sdk(zaldevex, "LoginCallBackEventDH", "sid-2,uid-2");
		EngineLoop.Run(3);
		sent = s.LastRequest(10017);
		Assert.Equal("0085", sent.Params["RetailID"]);
		Assert.Equal("uid-2", sent.Params["FB_UID"]);
		Assert.Equal("sid-2", sent.Params["FB_Session"]);

		bool google_signed_in = false;
		// Google's reply puts the uid first and splits on "|", the reverse order from the first
		// SDK.
		AndroidJavaObject.google_login_reply = "uid-3|sess-3";
		Google_manager.Ins().init_login(r => google_signed_in = true, true);
		Assert.True(EngineLoop.RunUntil(() => google_signed_in, 30));
		sent = s.LastRequest((int)Model.ConstDefine.ClientOpcode.OtherPlatformCheck);
		Assert.Equal("0083", sent.Params["RetailID"]);
		Assert.Equal("uid-3", sent.Params["FB_UID"]);
		Define.has_call_back = true;
		// The replies and the lock are reset so the sign-ins set up here do not carry into later
		// tests.
		AndroidJavaObject.login_reply = "0,0,1";
		AndroidJavaObject.google_login_reply = "0|0";
		s.Clear();
	}
}
