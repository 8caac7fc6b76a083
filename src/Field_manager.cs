/*
 * Advances plant growth for one field per call, cycling through six fields. Each call refreshes
 * the field menu, the growth phase, the carrot display and the harvest flag. It also picks a
 * field's icon from its state and phase.
 */
using UnityEngine;
using System;

public class Field_manager {

	public Field_manager() {
	
	}

	/// <summary>
	/// Which field the next update_plants call handles; it wraps from 5 back to 0.
	/// </summary>
	static int next_field_index = 0;

	public static void update_plants() {
		Field field = Game_Data.fields[next_field_index];

		if (field.seed_id > 0) {
			if (UI_Root_manager.get_current_ui() == Define.UI_submenu.Field_Menu) {
				Field_menu_manager field_menu = Define.UI_Root_mngr.get_current_menu_manager<Field_menu_manager>();
				field_menu.update_seed_state(next_field_index);
			}

			int total_seconds = (int)field.need_growing_time.TotalSeconds;
			float remain_seconds = (int)(field.harvest_time - DateTime.Now).TotalSeconds;
			// Phase counts the thirds already grown. With 600 s total and 250 s left, ceil(1.25) =
			// 2, so phase 1. At or past harvest time the phase is 3.
			int grow_count = Mathf.CeilToInt(3 * remain_seconds / total_seconds);
			grow_count = 3 - Mathf.Clamp(grow_count, 0, 3);
			field.phase = grow_count;
			Define.UI_Root_mngr.home_mngr.char_mngr.refresh_carrot(next_field_index);
			if (grow_count == 3) {
				Red_Dot.can_harvest[next_field_index] = true;
			}
		}
		next_field_index++;
		if (next_field_index >= 6) {
			next_field_index = 0;
		}
	}

	public static int get_field_icon_index(Field field) {
		switch (field.state) {
			case Define.Field_state.kLocked: { 
						return 1;
					}
			case Define.Field_state.kWeed: {
						return 1;
					}
			case Define.Field_state.kOpenSpace: {
						return 3;
					}
			default: {
						// Planted fields pick the icon by phase, which update_plants keeps in 0–3.
						return Base_Data.plant[field.seed_id].icon_list[field.phase];
					}
		}
	}

}
