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

	// A tap on a hero (its id in Game_Data.heroes) puts it into the plan, or takes it out.
	public void hero_Onclick(int hero_id)
	{
		if (!Game_Data.planning_formation_hero_index.Remove(hero_id)) {
			Game_Data.planning_formation_hero_index.Add(hero_id);
		}
		Game_Data.reset_is_for_battle_in_plan_tag();
	}

	// Confirm: the plan becomes the army (or the arena team), and the caller's menu comes back.
	public void confirm_Onclick()
	{
		Game_Data.reset_formation_list(is_pvp);
		Define.UI_Root_mngr.switch_to_submenu(to_menu);
	}
}
