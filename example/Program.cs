// The start: plays Unity's part (the scene object "XXX" with the start component, and the frames)
// and prints what came up.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GameObject root = new GameObject("XXX");
		UI_Root_manager ui_root = root.AddComponent<UI_Root_manager>();
		EngineLoop.RunUntil(() => ui_root.is_started, 1000);

		foreach (var table in ui_root.loaded_rows) {
			Console.WriteLine("table " + table.Key + ": " + table.Value + " rows");
		}
		Console.WriteLine("gold " + Game_Data.tribe.gold + ", diamonds " + Game_Data.tribe.diamond + ", tribe level " + Game_Data.tribe.level);
		foreach (var hero in Game_Data.heroes) {
			Console.WriteLine("hero " + hero.Key + ": type " + hero.Value.type + ", level " + hero.Value.level);
		}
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
	}
}
