using UnityEngine;

/// <summary>
/// The formation screen: arranges Game_Data.planning_formation_hero_index, the plan the caller
/// copied from the army (or the arena team when is_pvp), and returns to the menu it came from.
/// </summary>
public class Heros_Format_Menu : MonoBehaviour
{
	[HideInInspector]
	public bool is_pvp;
	[HideInInspector]
	public Define.UI_submenu to_menu;

	public void init(bool _is_pvp)
	{
		is_pvp = _is_pvp;
	}

	public void set_toMenuType(Define.UI_submenu menu)
	{
		to_menu = menu;
	}
}
