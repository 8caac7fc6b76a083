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
	}
}
