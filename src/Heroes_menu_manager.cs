using UnityEngine;

/// <summary>
/// The hero list; a chosen hero opens the screen the caller named.
/// </summary>
public class Heroes_menu_manager : MonoBehaviour
{
	[HideInInspector]
	public Define.UI_submenu to_menu;

	public void set_toMenuType(Define.UI_submenu menu)
	{
		to_menu = menu;
	}
}
