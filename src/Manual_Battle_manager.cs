using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rhythm battle's state as the battle HUD (Manual_Panel_manager) reports it: the combo, the
/// beat groups played, the gods that can be called with their power, whether the newest god is
/// fresh, and fever. The beat buttons feed note_btn_pressed. The battle that moves this state is
/// not part of these scripts.
/// </summary>
public class Manual_Battle_manager : MonoBehaviour
{
	public class Can_Use_God
	{
		// a Game_Data.gods key
		public int god_index;
		// 1..3
		public int power_level;
	}

	[HideInInspector]
	public int combo_count;
	[HideInInspector]
	public int group_count;
	[HideInInspector]
	public bool is_god_new = true;
	[HideInInspector]
	public bool fever;
	[HideInInspector]
	public List<Can_Use_God> can_use_god = new List<Can_Use_God>();
	// The beat buttons pressed, in order, for the battle to judge.
	[HideInInspector]
	public List<int> pressed_notes = new List<int>();

	public bool god_is_new()
	{
		return is_god_new;
	}

	public int get_group_count()
	{
		return group_count;
	}

	public int get_combo_count()
	{
		return combo_count;
	}

	public bool is_fever()
	{
		return fever;
	}

	public List<Can_Use_God> get_can_use_god()
	{
		return can_use_god;
	}

	public void note_btn_pressed(int index)
	{
		pressed_notes.Add(index);
	}
}
