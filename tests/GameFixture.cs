using UnityEngine;

/// <summary>
/// Boots the game once per test process as the start does (example/Program.cs): the server stand-in
/// with the login replies of one player, the signed-in account, "XXX" with UI_Root_manager, then
/// frames until the home screen is up. What the start brought up is kept, since later tests change it.
/// </summary>
public static class Boot
{
	public static Define.UI_submenu ui_after_start;
	public static int gold_after_start, diamond_after_start;
	public static System.Collections.Generic.List<int> sent_at_start;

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
			Program.serve_one_player(Server.get());
			// The start plays a wide-channel build (kWide), where chat starts with the login; the
			// tests then play the default store channel and set the channel each one checks.
			GameSetting.CHANNEL_TYPE = Define.Channel_Type.kWide;
			Program.start();
			GameSetting.CHANNEL_TYPE = Define.Channel_Type.kMIStory;
			ui_after_start = UI_Root_manager.get_current_ui();
			gold_after_start = Game_Data.tribe.gold;
			diamond_after_start = Game_Data.tribe.diamond;
			sent_at_start = Server.get().Requests.ConvertAll(r => r.ActionId);
		}
		return Define.UI_Root_mngr;
	}

	// The home screen, as the game returns to it, after its first frame.
	public static Op_menu_manager home()
	{
		Op_menu_manager op = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Op_menu_manager>(Define.UI_submenu.Op_Menu, false, false);
		EngineLoop.Run(1);
		return op;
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
