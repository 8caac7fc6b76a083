using UnityEngine;

/// <summary>
/// The evolve screen for the farmer (Define.FARMAER_ID), opened by heroUpgrade_item. Its view and
/// back button are not among the scripts, so the hero and the menu to return to go unused.
/// </summary>
public class FarmerEvolve_menu_manager : MonoBehaviour
{
	public void init(Hero _hero)
	{
	}

	public void set_toMenuType(Define.UI_submenu menu)
	{
	}
}
