// The start: plays Unity's part (the scene object "XXX" with the start component, and the frames)
// and prints what came up. The game server is a stand-in on this machine (GameSetting.GameHttpUrl),
// run here with the login replies of one player; the tests boot the same way.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameServerStandIn server = new GameServerStandIn();
		server.Start(GameSetting.GameHttpUrl);
		serve_one_player(server);
		UI_Root_manager ui_root = start();

		foreach (var table in ui_root.loaded_rows) {
			Console.WriteLine("table " + table.Key + ": " + table.Value + " rows");
		}
		Console.WriteLine("gold " + Game_Data.tribe.gold + ", diamonds " + Game_Data.tribe.diamond + ", tribe level " + Game_Data.tribe.level);
		foreach (var hero in Game_Data.heroes) {
			Console.WriteLine("hero " + hero.Key + ": type " + hero.Value.type + ", level " + hero.Value.level);
		}
		Console.WriteLine("sent to the server: " + string.Join(", ", server.Requests.ConvertAll(r => r.ActionId)));
		Console.WriteLine("current submenu: " + UI_Root_manager.get_current_ui());

		// The home screen after its first frame.
		EngineLoop.Run(1);
		Op_menu_manager home = ui_root.get_current_menu_manager<Op_menu_manager>();
		Console.WriteLine("home: name \"" + home.nameText.text + "\", tribe " + home.tribLv.text + ", experience " + home.tribinfo.text + " (bar " + home.tribExp.fillAmount.ToString("0.00") + "), " + home.power_txt.text);
		string lit = "";
		foreach (GameObject dot in new[] { home.sign_in_tip, home.mail_tip, home.store_tip, home.friend_tip, home.task_tip, home.activity_tip, home.clan_tip, home.lucky_tip }) {
			// the clan dot sits on the clan button, which shows only where clans are open
			if (dot.activeSelf && (dot != home.clan_tip || home.clan_btn.activeSelf)) {
				lit += " " + dot.name;
			}
		}
		Console.WriteLine("red dots lit:" + (lit == "" ? " none" : lit));
		Console.WriteLine("clan button: " + (home.clan_btn.activeSelf ? "shown" : "hidden"));
		Console.WriteLine("festival: " + (Game_Data.festival_activity.has_festival ? "\"" + Game_Data.festival_activity.top_title + "\" until " + Game_Data.festival_activity.ending_time : "none"));
		Console.WriteLine("7-day login rows " + Game_Data.qiri_reward.Count + ", daily top-up rows " + Game_Data.meiri_reward.Count + ", score shop rows " + Game_Data.score_sales.Count);
	}

	// The sign-in service is not rebuilt: the account is set as it would set it; then the scene's
	// root starts and frames run until the home screen is up.
	public static UI_Root_manager start()
	{
		GameSetting.Instance.Pid = "pid-1001";
		GameSetting.Instance.UserId = "1001";
		GameSetting.Instance.roleData.RoleId = 1;
		UI_Root_manager ui_root = new GameObject("XXX").AddComponent<UI_Root_manager>();
		EngineLoop.RunUntil(() => ui_root.is_started, 2000);
		return ui_root;
	}

	// The login replies of one player: new mail and a friend request (not signed in today), clans
	// open, world chat keys; the role; the activity data with three 7-day login rows; two daily
	// top-up rows; a festival running for two days; three score-shop sales.
	public static void serve_one_player(GameServerStandIn server)
	{
		server.SetReply(1104, w => {
			w.writeInt(2); w.writeByte(0); w.writeByte(1); w.writeByte(1); w.writeInt(3600);
			w.writeDouble(600); w.writeDouble(1800);
			w.writeInt(10); w.writeInt(5); w.writeString("1|2|3|4");
			w.writeLong(1); w.writeLong(0); w.writeLong(1);
			w.writeString("world"); w.writeString("store|1001"); w.writeString(""); w.writeString(""); w.writeString("");
			w.writeInt(1); w.writeDouble(3600); w.writeInt(3); w.writeInt(0);
			w.writeInt(1); w.writeInt(1); w.writeInt(1); w.writeString(""); w.writeInt(1);
			w.writeString("1111");
			w.writeInt(1); w.writeInt(0); w.writeString(""); w.writeString(""); w.writeInt(10);
			w.writeString(""); w.writeString(""); w.writeString(DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")); w.writeString("");
			w.writeString("chat-app"); w.writeString("world-channel"); w.writeString("marquee-channel");
			w.writeInt(0); w.writeInt(1); w.writeInt(0); w.writeString("");
		});
		server.SetReply(1128, w => {
			w.writeString("Aki"); w.writeString("River Tribe");
			w.writeInt(3); w.writeInt(90000); w.writeInt(90000); w.writeInt(30000); w.writeInt(30000); w.writeInt(1250); w.writeInt(5);
			w.writeInt(1); w.writeInt(2);
		});
		server.SetReply(1162, w => {
			w.writeByte(0); w.writeByte(0); w.writeByte(0); w.writeByte(0); w.writeInt(0); w.writeInt(0);
			w.writeByte(0); w.writeByte(0); w.writeDouble(-1); w.writeInt(0); w.writeByte(1); w.writeDouble(-1);
			records(w, 3, (r, i) => { r.writeInt(i + 1); r.writeString("2_0_" + (20 + 10 * i) + "|0_0_" + (1000 * (i + 1))); });
		});
		server.SetReply(1163, w => {
			records(w, 2, (r, i) => { r.writeInt(i + 1); r.writeByte((byte)(i == 0 ? 1 : 0)); });
			w.writeInt(0);
			w.writeInt(6); w.writeInt(1);
			records(w, 2, (r, i) => { r.writeInt(i + 1); r.writeInt(i == 0 ? 6 : 30); r.writeString(i == 0 ? "2_0_60" : "2_0_300"); });
			w.writeInt(0);
		});
		server.SetReply(1153, w => {
			w.writeInt(1); w.writeString(""); w.writeString(""); w.writeString("");
			w.writeString("Lanterns"); w.writeInt(1);
			foreach (string text in new[] { "Lantern Festival", "Trade lanterns", "for rewards", "Gift", "A festival pack", "", "" }) {
				w.writeString(text);
			}
			w.writeDouble(2 * 24 * 3600);
			records(w, 1, (r, i) => { r.writeInt(1); r.writeInt(1); r.writeInt(4); r.writeInt(10); r.writeString("Lantern"); r.writeString("6_6_2"); });
			records(w, 1, (r, i) => { r.writeInt(1); r.writeInt(1); r.writeInt(11); r.writeInt(11); r.writeString("Gift"); r.writeString("5_3_5"); });
			w.writeInt(0);
		});
		server.SetReply(1302, w => {
			w.writeInt(100);
			string[] items = { "0_0_500", "8_0_20", "6_2_1" };
			records(w, 3, (r, i) => { r.writeInt(11 + i); r.writeString(items[i]); r.writeInt(30 + 10 * i); });
			w.writeInt(0);
			w.writeInt(1000);
		});
	}

	// A reply's list: its count, then each record between recordBegin and recordEnd.
	public static void records(ReplyWriter w, int count, Action<ReplyWriter, int> record)
	{
		w.writeInt(count);
		for (int i = 0; i < count; i++) {
			w.recordBegin();
			record(w, i);
			w.recordEnd();
		}
	}
}
