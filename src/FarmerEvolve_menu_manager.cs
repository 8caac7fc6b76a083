using UnityEngine;

/// <summary>
/// The evolve screen for the farmer (Define.FARMAER_ID), opened by heroUpgrade_item; it returns to
/// the menu the caller named.
/// </summary>
public class FarmerEvolve_menu_manager : MonoBehaviour
{
	[HideInInspector]
	public Hero hero;
	[HideInInspector]
	public Define.UI_submenu to_menu;

	public void init(Hero _hero)
	{
		hero = _hero;
	}

	public void set_toMenuType(Define.UI_submenu menu)
	{
		to_menu = menu;
	}
}
