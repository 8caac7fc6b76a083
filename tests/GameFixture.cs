using UnityEngine;

/// <summary>
/// Boots the game once per test process, as the scene would: "XXX" with UI_Root_manager, then
/// frames until the start is done. What the start brought up is kept, since later tests change it.
/// </summary>
public static class Boot
{
	public static Define.UI_submenu ui_after_start;
	public static int gold_after_start, diamond_after_start;

	// Every test touches the game's static state, whose first use needs the started scene: the
	// test assembly boots the game before any test runs.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void boot_before_tests()
	{
		Start();
	}

	public static UI_Root_manager Start()
	{
		if (Define.UI_Root_mngr == null) {
			new GameObject("XXX").AddComponent<UI_Root_manager>();
			EngineLoop.RunUntil(() => Define.UI_Root_mngr.is_started, 1000);
			ui_after_start = UI_Root_manager.get_current_ui();
			gold_after_start = Game_Data.tribe.gold;
			diamond_after_start = Game_Data.tribe.diamond;
		}
		return Define.UI_Root_mngr;
	}

	// A panel whose opener is not among the scripts (river god, eat fish, battle HUD, score shop,
	// phone binding, pvp log, new-player tabs): the scene's object under the UI root, then shown.
	public static T panel<T>() where T : Component
	{
		GameObject go = UI_Layout.make_screen(typeof(T).Name, typeof(T), Define.UI_Root_mngr.transform);
		go.SetActive(true);
		return go.GetComponent<T>();
	}
}
