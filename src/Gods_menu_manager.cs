using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gods screen: the equipped god slots, one icon per Game_Data.current_gods entry.
/// </summary>
public class Gods_menu_manager : MonoBehaviour
{
	public List<Image> god_slot_img_list = new List<Image>();

	// 换过神器才重画槽位；空槽(id<=0)隐藏
	public void refresh(bool changed)
	{
		if (!changed) {
			return;
		}
		for (int i = 0; i < god_slot_img_list.Count; i++) {
			int god_id = Game_Data.current_gods[i];
			god_slot_img_list[i].gameObject.SetActive(god_id > 0);
			if (god_id > 0) {
				god_slot_img_list[i].sprite = Preload.getInstance().get_item_ui_element_sprite("god_" + Base_Data.god[Game_Data.gods[god_id].type].icon_index);
			}
		}
	}
}
