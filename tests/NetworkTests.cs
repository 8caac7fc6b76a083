// Each action goes through Net.Instance.Send to the server stand-in; its parameters must
// arrive at the server and its reply must land where the action's code puts it.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	// (action id, parameters as key/value pairs, reply body or null, check of the result or null
	// for "the result is null")
	static void run(params (int id, object[] p, Action<ReplyWriter> reply, Action<ActionResult> check)[] cases)
	{
		// Cases run in order against one server and share game state, so a later case may depend
		// on what an earlier one stored. Each case sets its reply first, using an empty body when
		// none is given.
		GameServerStandIn server = Server.get();
		foreach (var c in cases)
		{
			server.SetReply(c.id, c.reply ?? (w => { }));
			// With no pairs the parameter object stays null and no parameters are checked.
			ActionParam p = null;
			if (c.p != null)
			{
				p = new ActionParam();
				// The pairs alternate key and value, so the array must have even length; P("ID",
				// 2, "SubID", 3) sets ID to 2 and SubID to 3.
				for (int i = 0; i < c.p.Length; i += 2) p[(string)c.p[i]] = c.p[i + 1];
			}
			ActionResult result = Server.send(c.id, p);
			ServerRequest sent = server.LastRequest(c.id);
			for (int i = 0; c.p != null && i < c.p.Length; i += 2)
				Assert.Equal(Convert.ToString(c.p[i + 1], CultureInfo.InvariantCulture), sent.Params[(string)c.p[i]]);
			// A case without a check demands a null result; a check that is given may inspect
			// Game_Data instead of, or as well as, the result.
			if (c.check != null) c.check(result); else Assert.Null(result);
		}
	}

	/// <summary>
	/// Shorthand for the key/value arrays passed to run.
	/// </summary>
	static object[] P(params object[] p) { return p; }

	static void near_now(double seconds, DateTime time)
	{
		// Times in replies are written as seconds from now. The stored DateTime must lie within 60
		// seconds of now plus that amount, e.g. 3600 for one hour ahead and -3600 for one hour
		// ago.
		Assert.InRange((time - DateTime.Now).TotalSeconds, seconds - 60, seconds + 60);
	}

	// The login reply (1104) in its field order.
	static void write_1104(ReplyWriter w, string world, string marquee)
	{
		// The client reads the stream field by field, so each write must keep its type and place;
		// adding, dropping or widening a field shifts every field after it.
		w.writeInt(11); w.writeByte(1); w.writeByte(0); w.writeByte(1); w.writeInt(30);
		w.writeDouble(5e9); w.writeDouble(120);
		w.writeInt(3); w.writeInt(2); w.writeString("1|3");
		w.writeLong(0); w.writeLong(99); w.writeLong(6);
		w.writeString("world-key"); w.writeString("pid-x"); w.writeString("c360"); w.writeString("cuc"); w.writeString("cyouku");
		w.writeInt(4); w.writeDouble(60); w.writeInt(5); w.writeInt(7);
		w.writeInt(1); w.writeInt(0); w.writeInt(1); w.writeString("coppo"); w.writeInt(0);
		w.writeString("101");
		w.writeInt(1); w.writeInt(0); w.writeString("http://dive"); w.writeString("dive text"); w.writeInt(3);
		w.writeString("share"); w.writeString("image"); w.writeString("2020-01-01T00:00:00"); w.writeString("cb-url");
		// World and marquee are parameters so a test can vary them; only world is checked, as
		// Game_Data.channel_world.
		w.writeString("chat-app"); w.writeString(world); w.writeString(marquee);
		// The last string becomes Define.zaldevex_sdk_key.
		w.writeInt(1); w.writeInt(0); w.writeInt(1); w.writeString("sdk-key");
	}

	[Fact]
	public void Login_home_status_role_info_and_notices()
	{
		Server.get().SetReply(1104, w => write_1104(w, "world-1", "marquee-1"));
		ActionResult login = Server.send(1104);
		// The first int and the first two bytes come back in the result as REMAIN 11, HASSIGNIN
		// true and HASNEWMAIL false.
		Assert.Equal(11, login["REMAIN"]);
		Assert.Equal(true, login["HASSIGNIN"]);
		Assert.Equal(false, login["HASNEWMAIL"]);
		// The arena remainder written as 5e9 comes back as 2147483648, so it is held to that bound
		// rather than kept as written.
		Assert.Equal(2147483648.0, login["AREANREMAIN"]);
		Assert.Equal(120.0, login["MARKETREMAIN"]);
		// Most other login fields land in Define and Game_Data rather than in the result.
		Assert.Equal(3, Define.reborn_rate);
		Assert.Equal(2, Define.double_rate);
		Assert.Equal(1L, Define.hero_gallery);
		Assert.Equal(5L, Define.god_gallery);
		Assert.Equal(6L, Define.boss_gallery);
		Assert.Equal("pid-x", Define.purchasing_id);
		Assert.Equal(2, Game_Data.remain_ad_count);
		Assert.False(Game_Data.is_leiji_on);
		// hero_lockes holds four entries, true at positions 1 and 3.
		Assert.Equal(new List<bool> { false, true, false, true }, Define.hero_lockes);
		Assert.True(Define.is_clan_avaliable);
		Assert.Equal("world-1", Game_Data.channel_world);
		Assert.False(Game_Data.is_score_shop_on);
		Assert.Equal("sdk-key", Define.zaldevex_sdk_key);

		run(
			(1128, null, w =>
			{
				w.writeString("Hero"); w.writeString("Tribe A");
				w.writeInt(12); w.writeInt(340); w.writeInt(5000); w.writeInt(77); w.writeInt(8); w.writeInt(90); w.writeInt(2);
				w.writeInt(6); w.writeInt(3);
			}, res =>
			{
				// Role info leaves the result null and stores its fields instead: the two names,
				// gold as the third int, diamond as the fourth, boom as the sixth, and the head
				// icon and total sign-in days as the last two.
				Assert.Null(res);
				Assert.Equal("Hero", Game_Data.HeroName);
				Assert.Equal("Tribe A", Game_Data.tribe.name);
				Assert.Equal(5000, Game_Data.tribe.gold);
				Assert.Equal(77, Game_Data.tribe.diamond);
				Assert.Equal(90, Game_Data.tribe.boom);
				Assert.Equal(6, Game_Data.HeadIconId);
				Assert.Equal(3, Game_Data.TotalSignDay);
			}),
			(1111, null, w => Program.records(w, 2, (x, i) =>
			{
				// The content is written with a backslash-u escape, which the client turns into
				// the real U+3000 character; the time after the day is dropped from the stored
				// date.
				x.writeInt(7 + i); x.writeString("title" + i); x.writeString("a\\u3000b"); x.writeString("2020-01-0" + (i + 1) + " 10:00");
			}), res =>
			{
				// Notices are keyed by their ids, 7 and 8.
				Assert.Equal(2, Game_Data.game_notice.Count);
				Assert.Equal("a\u3000b", Game_Data.game_notice[7].content);
				Assert.Equal("title1", Game_Data.game_notice[8].title);
				Assert.Equal("2020-01-02", Game_Data.game_notice[8].date);
			}));
	}

	[Fact]
	public void Recharge_activities()
	{
		// The danbi flags are cleared first, so the true values checked after 1120 come from its
		// reply alone.
		Array.Clear(Game_Data.danbi_can_reward);
		Array.Clear(Game_Data.danbi_has_reward);
		// These status fields are shared: 1117 replies with them alone, and 1162 replies with them
		// followed by more fields.
		Action<ReplyWriter> status = w =>
		{
			w.writeByte(1); w.writeByte(0); w.writeByte(1); w.writeByte(0); w.writeInt(15); w.writeInt(20);
			w.writeByte(1); w.writeByte(0); w.writeDouble(3600); w.writeInt(5); w.writeByte(0);
		};
		run(
			(1115, null, w => { w.writeInt(4); w.writeByte(1); }, res =>
			{
				// 1115 sets the login day to 4 and allows today's login; 1117 later overwrites
				// both with 5 and false, so the case order matters.
				Assert.Equal(4, Game_Data.activity_login_day);
				Assert.True(Game_Data.activity_can_login_today);
			}),
			(1116, null, w => w.writeString("3"), res => Assert.Equal("3", res["NEWHERO"])),
			(1117, null, status, res =>
			{
				Assert.True(Game_Data.has_got_first_gift);
				Assert.False(Game_Data.has_growth_plan);
				Assert.Equal(20, Game_Data.offline_reward_bouns);
				Assert.True(Game_Data.todays_month_vip_reward);
				// The 3600 written puts month_vip_end_time one hour ahead.
				near_now(3600, Game_Data.month_vip_end_time);
				Assert.Equal(5, Game_Data.activity_login_day);
				Assert.False(Game_Data.activity_can_login_today);
			}),
			(1162, null, w =>
			{
				// 1162 adds the life membership end, two hours ahead, and two reward records. The
				// reward string's last field is the amount, so record 1's "0_0_101" gives 101.
				status(w); w.writeDouble(7200);
				Program.records(w, 2, (x, i) => { x.writeInt(i); x.writeString("0_0_" + (100 + i)); });
			}, res =>
			{
				near_now(7200, Game_Data.life_vip_end_time);
				Assert.Equal(2, Game_Data.qiri_reward.Count);
				Assert.Equal(101, Game_Data.qiri_reward[1][0].amount);
			}),
			(1118, null, null, null),
			(1119, null, null, null),
			(1120, null, w =>
			{
				Program.records(w, 2, (x, i) => { x.writeInt(i == 0 ? 1 : 4); x.writeInt(3); x.writeInt(7 + i); });
				Program.records(w, 1, (x, i) => { x.writeInt(30); x.writeByte(1); });
				Program.records(w, 1, (x, i) => { x.writeInt(648); x.writeByte(1); });
				// The last group's single record gives leiji_condition its 100 and leiji_reward
				// its amount of 50.
				Program.records(w, 1, (x, i) => { x.writeInt(1); x.writeInt(100); x.writeString("0_0_50"); });
			}, res =>
			{
				Assert.Equal(2, Game_Data.leiji_last_reward_id);
				Assert.Equal(7, Game_Data.leiji_finished_count);
				Assert.Equal(8, Game_Data.chengzhang_finished_count2);
				Assert.True(Game_Data.danbi_can_reward[1]);
				Assert.True(Game_Data.danbi_has_reward[5]);
				Assert.Equal(new List<int> { 100 }, Game_Data.leiji_condition);
				Assert.Equal(50, Game_Data.leiji_reward[0][0].amount);
			}),
			(1121, P("ID", 2, "SubID", 3), null, null),
			(1122, P("Count", 30), null, null),
			(1163, null, w =>
			{
				// In the first group, each record gives one day entry its count, i + 1, and its
				// canget flag, 1 for the first entry and 0 for the second. The single record of
				// the second group marks entry 0 rewarded.
				Program.records(w, 2, (x, i) => { x.writeInt(i + 1); x.writeByte((byte)(1 - i)); });
				Program.records(w, 1, (x, i) => { x.writeInt(1); x.writeByte(1); });
				// These two ints become DayTotalMoney 30 and RechargePayVersion 2.
				w.writeInt(30); w.writeInt(2);
				Program.records(w, 1, (x, i) => { x.writeInt(1); x.writeInt(6); x.writeString("0_0_10"); });
				Program.records(w, 1, (x, i) => { x.writeInt(30); x.writeString("0_0_500"); });
			}, res =>
			{
				Assert.Equal(2, Game_Data.DayRewardList.Count);
				Assert.True(Game_Data.DayRewardList[0].canget);
				Assert.True(Game_Data.DayRewardList[0].rewarded);
				Assert.Equal(2, Game_Data.DayRewardList[1].count);
				Assert.Equal(30, Game_Data.DayTotalMoney);
				Assert.Equal(2, Game_Data.RechargePayVersion);
				Assert.Equal(new List<int> { 6 }, Game_Data.meiri_condition);
				Assert.Equal(new List<int> { 30 }, Game_Data.danbi_condition);
				Assert.Equal(500, Game_Data.danbi_reward[0][0].amount);
			}),
			(1164, P("ID", 4), null, null),
			(1159, P("HeroId", 9), null, null),
			(1155, P("ID", 5), w => w.writeString("got"), res => Assert.Equal("got", res["MSG"])),
			(1148, null, w => w.writeString("free"), res => Assert.Equal("free", res["MSG"])),
			(1130, null, w => w.writeString("done"), res => Assert.Equal("done", res["MSG"])));
	}

	[Fact]
	public void Festival_and_score_shop()
	{
		run(
			(1153, null, w =>
			{
				w.writeInt(1); w.writeString("tag"); w.writeString("reward class"); w.writeString("condition class");
				// "<br>" in the tag text becomes Environment.NewLine.
				w.writeString("a<br>b"); w.writeInt(2);
				// Seven texts follow, and the last one lands in bottom_info_3.
				for (int i = 0; i < 7; i++) w.writeString("text" + i);
				w.writeDouble(3600);
				// the condition's name is a display name; the reward string carries class_type_amount
				Program.records(w, 1, (x, i) => { x.writeInt(1); x.writeInt(2); x.writeInt(3); x.writeInt(5); x.writeString("Lantern"); x.writeString("3_2_5"); });
				// The second group's fourth int, 6, becomes in_app_purchase_index, and its
				// two-entry reward string fills gift_items.
				Program.records(w, 1, (x, i) => { x.writeInt(4); x.writeInt(2); x.writeInt(9); x.writeInt(6); x.writeString("Gift"); x.writeString("3_2_5|5_1_2"); });
				Program.records(w, 1, (x, i) => x.writeString("4_2"));
			}, res =>
			{
				Festival_Activity f = Game_Data.festival_activity;
				Assert.True(f.has_festival);
				Assert.Equal("a" + Environment.NewLine + "b", f.festival_tag);
				Assert.Equal("text6", f.bottom_info_3);
				near_now(3600, f.ending_time);
				Assert.Single(f.exchanges);
				Assert.Equal(3, f.exchanges[0].conditions.type_index);
				// The exchange's reward comes back as class 5, type 2 and amount 5.
				Assert.Equal(5, f.exchanges[0].rewards.class_index);
				Assert.Equal(2, f.exchanges[0].rewards.type_index);
				Assert.Equal(5, f.exchanges[0].rewards.amount);
				Assert.Equal(6, f.in_app_purchase_index);
				Assert.Equal(2, f.gift_items.Count);
				Assert.Equal(2, f.gift_items[1].class_index);
				Assert.False(f.can_buy_gift);
			}),
			(1154, P("ID", 1, "SubID", 2), null, null),
			(1302, null, w =>
			{
				// The score comes first. Each sale record then carries an id, an item string and
				// its cost, 40 here; the two ints that close the reply are 5 and 900, and 900
				// becomes the score limit.
				w.writeInt(120);
				Program.records(w, 1, (x, i) => { x.writeInt(3); x.writeString("0_0_10"); x.writeInt(40); });
				w.writeInt(5); w.writeInt(900);
			}, res =>
			{
				Assert.Equal(120, Game_Data.seed_score);
				Assert.Equal(40, Game_Data.score_sales[0].cost);
				Assert.Equal(10, Game_Data.score_sales[0].item[0].amount);
				Assert.Equal(900, Game_Data.seed_score_limit);
			}),
			(Net.NetType.kExchangeByScore, P("ID", 3), null, null));
		Game_Data.festival_activity = new Festival_Activity();	// the activities popup of later tests shows no festival
	}

	[Fact]
	public void Lucky_roll()
	{
		// Both actions get the same reply, in which freeCount is read as a string and cost as an
		// int.
		Action<ReplyWriter> roll = w => { w.writeInt(2); w.writeString("roll"); w.writeInt(30); };
		Action<ActionResult> check = res =>
		{
			Assert.Equal("2", res["freeCount"]);
			Assert.Equal("roll", res["content"]);
			Assert.Equal(30, res["cost"]);
		};
		// The remain time is zeroed so each check shows what the action itself set: 1147 leaves it
		// at 0, and 1129 sets it to the free count of 2.
		Red_Dot.lucky_roll_remain_time = 0;
		run((1147, null, roll, check));
		Assert.Equal(0, Red_Dot.lucky_roll_remain_time);
		run((1129, null, roll, check));
		Assert.Equal(2, Red_Dot.lucky_roll_remain_time);
	}

	[Fact]
	public void Clan()
	{
		// Four donation actions share this reply. check_level resets only the level to 0 after
		// each check, so each later action must set 4 again to pass; the contribution is not
		// reset.
		Action<ReplyWriter> level_and_contribution = w => { w.writeInt(4); w.writeInt(250); };
		Action<ActionResult> check_level = res =>
		{
			Assert.Equal(4, Game_Data.my_clan.clan_level);
			Assert.Equal(250, Game_Data.my_clan.contribution);
			Game_Data.my_clan.clan_level = 0;
		};
		run(
			// the gold-donation flag (1) decides can_contribute_gold, not the join flag (0) after it
			(1131, null, w => { w.writeString("Clan A"); w.writeInt(3); w.writeString("Clan B"); w.writeInt(1); w.writeInt(0); w.writeInt(4); }, res =>
			{
				Assert.Equal("Clan A", Game_Data.my_clan.clan_name);
				Assert.Equal("Clan B", Game_Data.my_clan.appling_clan_name);
				Assert.True(Game_Data.my_clan.can_contribute_gold);
				Assert.Equal(4, Game_Data.my_clan.apply_count_red_dot);
			}),
			(1133, null, w => Program.records(w, 2, (x, i) =>
			{
				// In the clan list the last int marks free join with 0 and not with 1, and the
				// sixth field is the logo index.
				x.writeString("C" + i); x.writeInt(2); x.writeString("lead"); x.writeInt(10); x.writeInt(30); x.writeInt(5); x.writeString("des"); x.writeInt(i);
			}), res =>
			{
				Assert.Equal(2, Game_Data.clan_list.Count);
				Assert.True(Game_Data.clan_list[0].clan_free_join);
				Assert.False(Game_Data.clan_list[1].clan_free_join);
				Assert.Equal(5, Game_Data.clan_list[1].clan_logo_index);
			}),
			(1134, P("Name", "Found"), w =>
			{
				// Founding leaves clan_list holding only the new clan, whose fifth field, 40, is
				// the member limit.
				w.writeString("Found"); w.writeInt(6); w.writeString("lead"); w.writeInt(11); w.writeInt(40); w.writeInt(2); w.writeString("d");
			}, res =>
			{
				Assert.Single(Game_Data.clan_list);
				Assert.Equal("Found", Game_Data.clan_list[0].clan_name);
				Assert.Equal(40, Game_Data.clan_list[0].clan_member_limit);
				Assert.Equal("d", Game_Data.clan_list[0].clan_des);
			}),
			(1135, P("Name", "Found"), w => w.writeInt(1), res => Assert.Equal(1, res["IsEnter"])),
			(1132, P("name", "n1"), null, null),
			(1136, P("name", "n2", "type", 2), null, null),
			(1137, P("name", "n3"), null, null),
			(1138, null, null, null),
			(1139, null, w => Program.records(w, 1, (x, i) => { x.writeString("app"); x.writeInt(9); x.writeString("3"); }), res =>
			{
				Assert.Single(Game_Data.my_clan.apply_list);
				Assert.Equal(9, Game_Data.my_clan.apply_list[0].level);
				Assert.Equal("3", Game_Data.my_clan.apply_list[0].avatar);
			}),
			(1140, P("index", 1), null, null),
			(1141, P("Content", "notice"), null, null),
			(1142, P("type", 1), null, null),
			(1143, null, w =>
			{
				// For the player's own clan, a 0 in the sixth field also means free join; the logo
				// is 7 and the contribution 900.
				w.writeString("Mine"); w.writeInt(5); w.writeString("des"); w.writeInt(30); w.writeString("boss"); w.writeInt(0); w.writeInt(7); w.writeInt(900);
				// In the member record, contribution is the second field and avatar the last.
				Program.records(w, 1, (x, i) => { x.writeInt(1); x.writeInt(60); x.writeString("m"); x.writeInt(8); x.writeString("2"); });
			}, res =>
			{
				Assert.Equal("boss", Game_Data.my_clan.clan_leader_name);
				Assert.True(Game_Data.my_clan.can_join_freely);
				Assert.Equal(7, Game_Data.my_clan.logo_index);
				Assert.Equal(900, Game_Data.my_clan.contribution);
				Assert.Single(Game_Data.my_clan.member_list);
				Assert.Equal(60, Game_Data.my_clan.member_list[0].contribution);
				Assert.Equal("2", Game_Data.my_clan.member_list[0].avatar);
			}),
			(1144, P("name", "n4"), null, null),
			(1145, P("type", 1), level_and_contribution, check_level),
			(1149, P("name", "n5"), null, null),
			(1150, P("FishIds", "1|2"), level_and_contribution, check_level),
			(1151, P("TotemIds", "3"), level_and_contribution, check_level),
			(1152, P("SeedIds", "4"), level_and_contribution, check_level),
			(1107, P("type", 3), null, null));
	}

	[Fact]
	public void Order_verification_and_creation()
	{
		Action<ActionResult> diamond = res => Assert.Equal(60, res["DIAMOND"]);
		Action<ReplyWriter> sixty = w => w.writeInt(60);
		Action<ActionResult> msg = res => Assert.Equal("ok", res["MSG"]);
		Action<ReplyWriter> ok = w => w.writeString("ok");
		// The same eight channel payment pairs go with both 1112 and 1146.
		object[] channel_pay = P("openid", "o", "openkey", "k", "pay_token", "t", "payitem", "i", "goodsmeta", "g",
			"pf", "pf1", "pfkey", "pk", "session_id", "s", "session_type", "st");
		// 1109's reply is written sign first and order second, and comes back joined the other way
		// round as "order|sign". 1300 replies with an int yet must give a null result.
		run(
			(1103, P("OrderInfo", "order-1"), sixty, diamond),
			(1106, P("RetailUid", "u1", "cpOrderId", "cp1"), sixty, diamond),
			(1109, P("orderAmount", "6", "orderTitle", "t", "orderDesc", "d", "extInfo", "e"),
				w => { w.writeString("sign"); w.writeString("order"); }, res => Assert.Equal("order|sign", res["MSG"])),
			(1110, P("waresid", 3, "price", "6.00"), ok, msg),
			(1112, channel_pay, ok, msg),
			(1113, P("cooperatorOrderSerial", "serial"), null, null),
			(1114, P("orderId", "o-2"), null, null),
			(1146, channel_pay, ok, msg),
			(1157, P("ID", 2), sixty, diamond),
			(1158, P("txid", "tx", "signdata", "sd"), sixty, diamond),
			(1160, P("purchaseInfo", "receipt"), sixty, diamond),
			(1161, P("purchaseInfo", "receipt"), null, null),
			(1166, null, w => { w.writeString("o-3"); w.writeString("ok"); }, res =>
			{
				// 1166 returns its order id under ORDER_ID and its message under MSG.
				Assert.Equal("o-3", res["ORDER_ID"]);
				Assert.Equal("ok", res["MSG"]);
			}),
			(1200, P("ID", 5), sixty, diamond),
			(1300, P("OrderInfo", "promo"), w => w.writeInt(1), null),
			(1301, P("waresid", 4, "price", "30"), ok, msg));

		// 1165 keeps its ID to choose the reply and sends only the OrderInfo
		foreach ((int id, Action<ReplyWriter> reply, Action<ActionResult> check) c in new (int, Action<ReplyWriter>, Action<ActionResult>)[] { (12, sixty, diamond), (3, ok, msg) })
		{
			// With ID 12 the reply is read as an int under DIAMOND, and with ID 3 as a string
			// under MSG.
			ActionParam p = new ActionParam();
			p["ID"] = c.id;
			p["OrderInfo"] = "seven-day";
			Server.get().SetReply(1165, c.reply);
			c.check(Server.send(1165, p));
			Assert.Equal("seven-day", Server.get().LastRequest(1165).Params["OrderInfo"]);
			Assert.False(Server.get().LastRequest(1165).Params.ContainsKey("ID"));
		}
	}

	[Fact]
	public void Heroes_pvp_army_items_and_the_rest()
	{
		// 1108's ulong values must arrive in full, ulong.MaxValue as "18446744073709551615".
		run(
			(1101, P("HeroId", 7), null, null),
			(1102, P("HeroId", 7, "EvoluteToType", 2), null, null),
			(1105, P("ID", 3, "Count", 2), null, null),
			(1108, P("p1", 1UL << 40, "p2", 2UL, "p3", ulong.MaxValue), null, null),
			(1123, P("Code", "GIFT"), w => w.writeInt(8), res => Assert.Equal(8, res["VALUE"])),
			(1124, null, null, null),
			(1125, null, null, null),
			(1126, P("LandId", 2), null, null),
			(1127, null, w => w.writeString("1|2"), res => Assert.Equal("1|2", res["FISHES"])),
			(1156, P("ID", 42), w =>
			{
				// The first three groups fill armherodata, godEquipment and godData, and one field
				// of each is checked: HeroId 22, GodId 4 and CurrentFaith 50.
				Program.records(w, 1, (x, i) => { x.writeInt(11); x.writeInt(22); });
				Program.records(w, 1, (x, i) => { x.writeInt(0); x.writeInt(4); });
				Program.records(w, 1, (x, i) => { x.writeInt(4); x.writeInt(2); x.writeInt(3); x.writeInt(50); });
				w.writeInt(2);
				for (int h = 0; h < 2; h++)
				{
					// Each hero's base fields are framed as one record. The last of the eight
					// ints, 7, becomes Extra_Spell_Resistance, and the 3600 means the fish count
					// was refreshed one hour ago.
					w.recordBegin();
					w.writeInt(100 + h); w.writeInt(h + 1); w.writeString("hero" + h); w.writeInt(2); w.writeInt(10);
					for (int e = 0; e < 8; e++) w.writeInt(e);
					w.writeInt(1); w.writeDouble(3600);
					w.recordEnd();
					// Hero 0 has one totem record and hero 1 has none.
					Program.records(w, 1 - h, (x, i) => { x.writeInt(5); x.writeInt(6); x.writeString("atk+1"); });
					// Hero 0 writes only a skill count of 0, yet reads back three skills; hero 1's
					// single record sets its first skill to level 5.
					if (h == 0) w.writeInt(0); else Program.records(w, 1, (x, i) => { x.writeInt(2); x.writeInt(5); });
					// Hero 0 gets talents 30 and 31, and hero 1 gets none.
					Program.records(w, 2 - 2 * h, (x, i) => x.writeInt(30 + i));
				}
				// After the heroes, 7 and 8 become sugar and salt.
				w.writeInt(7); w.writeInt(8);
			}, res =>
			{
				Pvp_Army_Data army = Game_Data.pvp_army_data;
				Assert.Equal(22, army.armherodata[0].HeroId);
				Assert.Equal(4, army.godEquipment[0].GodId);
				Assert.Equal(50, army.godData[0].CurrentFaith);
				Assert.Equal(2, army.herodata.Count);
				Assert.Equal("hero1", army.herodata[1].HeroName);
				Assert.Equal(7, army.herodata[0].Extra_Spell_Resistance);
				near_now(-3600, army.herodata[0].LastFreashEatFishCountTime);
				Assert.Equal("atk+1", army.herodata[0].HeroTotemDatas[0].AdditionalProperties);
				Assert.Equal(3, army.herodata[0].HeroSkillDatas.Count);
				Assert.Equal(new List<int> { 30, 31 }, army.herodata[0].Talent);
				Assert.Equal(5, army.herodata[1].HeroSkillDatas[0].Level);
				Assert.Equal(7, Game_Data.sugar);
				Assert.Equal(8, Game_Data.salt);
			}),
			(2001, null, null, null),
			(2002, P("ID", 1, "Count", 2), null, null),
			(2003, P("ID", 3, "Count", 4), null, null),
			(2004, P("ID", 5, "Count", 6), null, null),
			(2005, P("ID", 7, "Count", 8), null, null));
	}

	[Fact]
	public void Error_status_and_record_skipping()
	{
		// an error reply: the client reports it and does not call the callback
		GameServerStandIn server = Server.get();
		server.SetError(1123, 5, "bad code");
		bool called = false;
		ActionParam p = new ActionParam();
		p["Code"] = "WRONG";
		// Net.Instance.Send is called directly here with a callback, after NetWriter.SetUrl points
		// it at GameSetting.GameHttpUrl.
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
		Net.Instance.Send(1123, r => called = true, p, true);
		EngineLoop.Run(3);
		// After the loop runs, the callback stays uncalled, and the error's status and message are
		// kept in LastErrorStatus and LastError.
		Assert.False(called);
		Assert.Equal(5, Net.Instance.LastErrorStatus);
		Assert.Equal("bad code", Net.Instance.LastError);

		// a notice record longer than the fields read: recordEnd skips the rest
		run((1111, null, w => Program.records(w, 2, (x, i) =>
		{
			// Each record writes two fields past the date. The second record's title and date come
			// out right only if those extra fields of the first record were skipped.
			x.writeInt(i); x.writeString("t" + i); x.writeString("c" + i); x.writeString("2021-05-0" + (i + 1));
			x.writeString("a newer field"); x.writeInt(99);
		}), res =>
		{
			Assert.Equal("t1", Game_Data.game_notice[1].title);
			Assert.Equal("2021-05-02", Game_Data.game_notice[1].date);
		}));
	}
}
