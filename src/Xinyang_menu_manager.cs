/*
 * Toggles two top tabs between light and dark states. back returns to the pvp main menu or to the
 * op menu, depending on the type given earlier to set_toMenuType.
 */
using UnityEngine;
using System.Collections.Generic;

public class Xinyang_menu_manager : MonoBehaviour {

	public List<GameObject> top_togo_light_list = new List<GameObject> ();
	public List<GameObject> top_togo_dark_list = new List<GameObject> ();

	public RectTransform scroll_rect;
	public RectTransform grid_rect;

	private Define.UI_submenu toMenuType;

	public void set_toMenuType(Define.UI_submenu type)
	{
		this.toMenuType = type;
	}

	void Awake ()
	{
		top_togo_btn_click (0);
	}

	public void back ()
	{
		if (toMenuType == Define.UI_submenu.pvp_main_menu) {
			Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.pvp_main_menu);
		} else {
			Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.Op_Menu);
		}
	}

	private void item_click (GameObject go)
	{

	}

	/// <summary>
	/// Handles indexes 0 and 1 only, so both lists need at least two entries; the chosen tab is lit
	/// and the other darkened.
	/// </summary>
	public void top_togo_btn_click (int id)
	{
		for (int i = 0; i < 2; i++) {
			if (i == id) {
				top_togo_light_list [i].SetActive (true);
				top_togo_dark_list [i].SetActive (false);
			} else {
				top_togo_light_list [i].SetActive (false);
				top_togo_dark_list [i].SetActive (true);

			}	
		}
	}
}
