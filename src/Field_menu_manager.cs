using UnityEngine;

/// <summary>
/// The field screen. Its view is not among the scripts, so there is nothing to redraw yet.
/// </summary>
public class Field_menu_manager : MonoBehaviour
{
	public void update_seed_state(int field_index)
	{
	}
}
