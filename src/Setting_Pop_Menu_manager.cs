using UnityEngine;

/// <summary>
/// The settings popup (Op_menu_manager.switch_to_setting_menu opens it, then calls init()).
/// </summary>
public class Setting_Pop_Menu_manager : MonoBehaviour
{
	// The caller passes nothing; the popup shows as it is.
	public void init()
	{
	}
}
