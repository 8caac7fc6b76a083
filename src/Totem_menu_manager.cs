/*
 * Drives a totem screen with two modes: forge mode, where three totems of one level go into slots
 * to make one totem of the next level, and display mode, which lists warehouse stock. OnEnable
 * attaches a shared scroll grid taken from Define and starts in forge mode, sorted by level. Each
 * change rebuilds index_list through get_totem_count, reinitialises the scroll controller and
 * refills cells in a coroutine. Slot changes, sort switches, mode switches and forging also redraw
 * the slots with reset_forge. Forge mode reads totem_remain, a copy of the warehouse counts, so
 * slotted totems drop out of the list without touching stock until accept_and_begin_to_forge runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Totem_menu_manager : MonoBehaviour {

	// 图腾锻造
	public GameObject btn_forge_obj;
	
	// 确认锻造
	public GameObject btn_accept_obj;  
	
	// 无法锻造
	public GameObject btn_accept_block_obj;
	
	//持有图腾列表
	public GameObject Scroll_List;
	
	//锻造产出的图腾(图片)
	public Image forge_out_totem_img;
		
	//锻造箭头
	public GameObject arrow_obj;
	
	//锻造背景阴影框
	public GameObject forge_shadow;

	//锻造区的图腾(图片)
	public List<Image> in_forge_totem_img_list = new List<Image> ();


	// 按等级排序
	public GameObject sort_by_level_light;
	public GameObject sort_by_level_dark;
	
	// 按职业排序
	public GameObject sort_by_class_light;
	public GameObject sort_by_class_dark;
	
	private Scroll_List_controller scroll_ctl;
	private RectTransform grid_root_rect;
	

	/// <summary>
	/// Cell count reported by the scroll controller; it can exceed index_list.Count, and fill_grid
	/// shows the extra cells as blanks.
	/// </summary>
	private int element_count;
	private int element_in_one_page;

	/// <summary>
	/// Shared pool of cell objects and their controllers; fill_grid grows it and reuses its cells
	/// across rebuilds.
	/// </summary>
	private Scroll_list_element_container element_container;
	
	//锻造:true 显示：false
	private bool is_forge;

	//实际显示的索引
	private List <int > index_list = new List<int> ();

	//库存的图腾
	private int[] totem_remain;
	//在锻造区的图腾
	private int[] in_forge_totem;
	
	/// <summary>
	/// Number of filled slots out of 3, kept in step with the nonzero entries of in_forge_totem;
	/// reaching 3 enables the accept button.
	/// </summary>
	private int into_forge_totem_count;
	/// <summary>
	/// Level shared by the slotted totems, or -1 when no slot is filled; the forged result is one
	/// level higher.
	/// </summary>
	private int forge_totem_level;

	/// <summary>
	/// True when the three slotted keys are not all the same, so the output shows a
	/// random_&lt;level+1&gt; sprite instead of a specific totem.
	/// </summary>
	private bool is_random_result;

	enum Sort_mode
	{
		by_class = 0,
		by_level = 1
	}

	private Sort_mode sort_mode = Sort_mode.by_level;

	/// <summary>
	/// Prefab cached on first use so Resources.Load runs only once.
	/// </summary>
	private GameObject item_element;

	/// <summary>
	/// Order matters: the container and scroll_ctl must be set, and set_forge_use_data must fill
	/// totem_remain, before switch_sort_mode_to_by_level builds the list from them.
	/// </summary>
	void OnEnable ()
	{
		Define.item_element_list.SetActive (true);
		Define.item_element_list.transform.SetParent (Scroll_List.transform);
		Define.item_element_list.GetComponent<RectTransform> ().sizeDelta = Common.set_v2 (274,0);


		element_container = Define.item_element_container;


		scroll_ctl = Scroll_List.GetComponent<Scroll_List_controller> ();
		grid_root_rect = Define.item_element_list.GetComponent<RectTransform> ();
		is_forge = true;
		set_forge_use_data ();
		switch_sort_mode_to_by_level ();
	}
	
	/// <summary>
	/// get_totem_count runs as the argument, so index_list is rebuilt before init and fill_grid use
	/// it; slot edits pass false for need_pop_out.
	/// </summary>
	private void reset_scroll_list (bool need_pop_out = true)
	{
		scroll_ctl.init (get_totem_count (), Define.item_element_list, need_pop_out);
		element_count = scroll_ctl.get_element_count ();
		element_in_one_page = scroll_ctl.get_element_in_one_page ();
		StartCoroutine (fill_grid ());
	}



	/// <summary>
	/// Rebuilds index_list in display order and returns its length. Classes run from 1 up to but
	/// not including totem_class_count, and levels from 1 to Max_totem_level. With classes 1 and 2
	/// and a max level of 2, by_level gives (1,L1),(2,L1),(1,L2),(2,L2), and by_class gives
	/// (1,L1),(1,L2),(2,L1),(2,L2).
	/// </summary>
	private int get_totem_count ()
	{
		index_list.Clear ();
		switch (sort_mode) {
		case Sort_mode.by_class:
			for (int i = 1; i < Define.totem_class_count; i++) {
				for (int j = 1; j <= Define.Max_totem_level; j++) {
					int totem_key = Base_Data.get_totem_index_by_class_and_level (i, j);
					try_to_add_totem_to_index_list (totem_key);
				}
			}
			break;
		case Sort_mode.by_level: 
			for (int i = 1; i <= Define.Max_totem_level; i++) {
				for (int j = 1; j < Define.totem_class_count; j++) {
					int totem_key = Base_Data.get_totem_index_by_class_and_level (j, i);
					try_to_add_totem_to_index_list (totem_key);
				}
			}
			break;
		}
		return index_list.Count;
	}

	/// <summary>
	/// In forge mode a key is listed only if copies remain in totem_remain and its level is below
	/// the maximum, so it can still go up one level. Once any slot is filled, its level must also
	/// equal forge_totem_level. Display mode lists any key that has warehouse stock.
	/// </summary>
	private void try_to_add_totem_to_index_list (int totem_key)
	{
		if (is_forge) {
			int totem_level = Base_Data.totem [totem_key].totem_level;
			if (totem_remain [totem_key] > 0 && totem_level < Define.Max_totem_level) {
				if (into_forge_totem_count <= 0 || totem_level == forge_totem_level) {
					index_list.Add (totem_key);
				}
			}
		} else {
			if (Game_Data.warehouse_stock.totems [totem_key] > 0) {
				index_list.Add (totem_key);
			}
		}
	}

	/// <summary>
	/// Grows the pool to element_count cells, binds every cell to btn_click, and fills each cell
	/// with an index_list entry or a blank. It then hides surplus pooled cells, one per frame.
	/// </summary>
	private IEnumerator  fill_grid ()
	{
		Transform grid_root_trans = Define.item_element_list.transform;
		for (int i = 0; i < element_count; i++) {
			if (UI_Root_manager.get_current_ui () == Define.UI_submenu.Totem_Menu) {
				
				if (element_container.element_list.Count <= i) {
					if (item_element == null) {
						item_element = Resources.Load ("Prefabs/UI/item_element") as GameObject;
					}
					element_container.element_list.Add (Instantiate (item_element) as GameObject);
					
					int element_index = element_container.element_list.Count - 1;

					Common.setButtonEventListener(element_container.element_list[element_index]);
					element_container.element_list [element_index].transform.SetParent (grid_root_trans);
					element_container.item_element_ctl.Add (element_container.element_list [element_index].GetComponent<Scroll_list_element_Item> ());
				}
				element_container.element_list [i].SetActive (true);
				// The assignment replaces any handler another menu set on this shared pooled cell.
				MyButton.Get (element_container.element_list [i]).onClick -= btn_click;
				MyButton.Get (element_container.element_list [i]).onClick = btn_click;
				if (i < index_list.Count) {
					element_container.item_element_ctl [i].set_and_refresh_element (Define.Item_class.Totems, index_list [i]);
				} else {
					element_container.item_element_ctl [i].set_and_refresh_element ();
				}
				
			} else {
				// Forcing i far past element_count ends the loop once the player has left this
				// menu.
				i = 10000000;
			}
		}
		for (int i =  element_container.element_list.Count - 1; i >= element_count; i--) {
			if (UI_Root_manager.get_current_ui () == Define.UI_submenu.Totem_Menu) {
				element_container.element_list [i].SetActive (false);
			} else {
				i = -1;
			}
			yield return 1;
		}
		yield return 1;
	}

	/// <summary>
	/// The shadow shows outside forge mode, where every slot is blank. The output stays blank until
	/// three slots are filled. For example, three level 2 totems of mixed classes show random_3,
	/// while three identical keys show that class's level 3 totem.
	/// </summary>
	private void reset_forge ()
	{
		forge_shadow.SetActive (!is_forge);
		
		for (int i = 0; i < 3; i++) {
			if (!is_forge || in_forge_totem[i]==0) {
				in_forge_totem_img_list [i].sprite = Preload.getInstance ().get_item_ui_element_sprite("item_blank");
			} else {
				int icon_index = Base_Data.totem[in_forge_totem[i]].icon_index ;
				in_forge_totem_img_list [i].sprite = Preload.getInstance ().getIconSpriteByIndext (Define.IconType.ICON_TOTEM, icon_index);
			}
		}

		if (!is_forge || into_forge_totem_count < 3) {
			forge_out_totem_img.sprite = Preload.getInstance ().get_item_ui_element_sprite("item_blank");
		} else {
			if (is_random_result == true) {
				forge_out_totem_img.sprite= Preload.getInstance().get_item_ui_element_sprite("random_" + (forge_totem_level + 1));
			} else {
				
				// All three keys match in this branch, so slot 0's class stands for every slot.
				int totem_class = Base_Data.totem[in_forge_totem [0]].totem_class ;
				int totem_key = Base_Data.get_totem_index_by_class_and_level (totem_class, forge_totem_level + 1);
				int icon_index = Base_Data.totem [totem_key].icon_index ;
				forge_out_totem_img.sprite = Preload.getInstance ().getIconSpriteByIndext (Define.IconType.ICON_TOTEM, icon_index);
			}
		}
	}

	/// <summary>
	/// Ignores clicks while a request is pending, when another menu is on top, when all three slots
	/// are full, or on a blank cell.
	/// </summary>
	private void btn_click (GameObject btn_obj)
	{
		if (!Define.has_call_back) {
			return;
		}
		if (UI_Root_manager.get_current_ui () != Define.UI_submenu.Totem_Menu) {
			return;
		}
		if (into_forge_totem_count >= 3) {
			return;
		}
		Scroll_list_element_Item element_item_ctl = btn_obj.GetComponent<Scroll_list_element_Item> ();
		if (element_item_ctl.is_element_blank ()) {
			return;
		}
		Define.Item_class item_class = element_item_ctl.get_item_class ();
		int totem_index = element_item_ctl.get_item_index ();

		if (is_forge) {
			add_totem_to_forge (totem_index);
			reset_scroll_list (false);
			reset_forge ();
			
		} else {
			
		}
	}

	/// <summary>
	/// Moves one copy from totem_remain into the first slot holding 0, where 0 marks an empty slot.
	/// On the third totem it sets is_random_result and enables accept; btn_click already refuses a
	/// fourth.
	/// </summary>
	private void add_totem_to_forge (int totem_index)
	{
		int totem_level = Base_Data.totem [totem_index].totem_level;
		if (totem_level < Define.Max_totem_level) {
			forge_totem_level = totem_level;
			totem_remain [totem_index]--;
			into_forge_totem_count += 1;
			for (int i = 0; i < 3; i++) {
				if (in_forge_totem [i] == 0) {
					in_forge_totem [i] = totem_index;
					break;
				}
			}
			if (into_forge_totem_count >= 3) {
				if (in_forge_totem [0] == in_forge_totem [1] && in_forge_totem [0] == in_forge_totem [2]) {
					is_random_result = false;
				} else {
					is_random_result = true;
				}
				set_forge_btn_state (true);
			}
		}
	}

	/// <summary>
	/// forge_index is a slot from 0 to 2. The totem goes back to totem_remain, and emptying the
	/// last slot resets the level to -1 so any level can be picked again. An already empty slot
	/// only refreshes the button state.
	/// </summary>
	public void remove_totem_from_forge (int forge_index)
	{
		if (!Define.has_call_back) {
			return;
		}
		if (!is_forge) {
			return;
		}
		if (in_forge_totem [forge_index] != 0) {
			into_forge_totem_count -= 1;
			totem_remain [in_forge_totem [forge_index]] += 1;
			if (into_forge_totem_count <= 0) {
				forge_totem_level = -1;
			}
			in_forge_totem [forge_index] = 0;
			reset_scroll_list (false);
			reset_forge ();
		}
		if (into_forge_totem_count < 3) {
			set_forge_btn_state (false);
		}
	}


	/// <summary>
	/// The accept and blocked-accept buttons are always shown as opposites.
	/// </summary>
	private void set_forge_btn_state (bool state)
	{
		btn_accept_obj.SetActive (state);
		btn_accept_block_obj.SetActive (!state);
	}

	public void back_to_warehouse_menu ()
	{
		if (!Define.has_call_back) {
			return;
		}
		Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.Resources_Menu);
	}

	/// <summary>
	/// In forge mode this switches in place to display mode and hides both accept buttons. In
	/// display mode it leaves for the resources menu.
	/// </summary>
	public void back_to_higher_menu ()
	{
		if (!Define.has_call_back) {
			return;
		}
		if (is_forge) {
			is_forge = false;
			btn_forge_obj.SetActive (true);
			btn_accept_obj.SetActive (false);
			btn_accept_block_obj.SetActive (false);
			reset_scroll_list ();
			reset_forge ();

		} else {
			Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.Resources_Menu);
		}
	}

	public void switch_to_forge_mode ()
	{
		if (!Define.has_call_back) {
			return;
		}
		is_forge = true;
		set_forge_use_data ();
		reset_scroll_list ();
		reset_forge ();
	}

	/// <summary>
	/// Starts a fresh forge session: it copies the warehouse counts, clears the three slots and
	/// resets the level to -1.
	/// </summary>
	private void set_forge_use_data ()
	{
		totem_remain = Game_Data.warehouse_stock.totems.ToArray ();
		set_forge_btn_state (false);
		btn_forge_obj.SetActive (false);
		in_forge_totem = new int[3];
		into_forge_totem_count = 0;
		forge_totem_level = -1;
	}
	
	/// <summary>
	/// Swaps the light and dark sort indicators, rebuilds the list and redraws the slots; the
	/// by-level switch mirrors this.
	/// </summary>
	public void switch_sort_mode_to_by_class ()
	{
		sort_mode = Sort_mode.by_class;
		sort_by_class_light.SetActive (true);
		sort_by_class_dark.SetActive (false);
		
		sort_by_level_light.SetActive (false);
		sort_by_level_dark.SetActive (true);
		
		reset_scroll_list ();
		reset_forge ();
	}
	
	public void switch_sort_mode_to_by_level ()
	{
		sort_mode = Sort_mode.by_level;
		sort_by_class_light.SetActive (false);
		sort_by_class_dark.SetActive (true);
		
		sort_by_level_light.SetActive (true);
		sort_by_level_dark.SetActive (false);
		
		reset_scroll_list ();
		reset_forge ();
	}

	/// <summary>
	/// Random.Range(0,3) picks slot 0, 1 or 2, and its class decides the result at
	/// forge_totem_level+1. The result is added to both the warehouse and totem_remain. The three
	/// slotted keys are then taken from the warehouse only, because totem_remain lost them when
	/// they were slotted.
	/// </summary>
	public void accept_and_begin_to_forge ()
	{
		// 锻造区中随机一个
		int totem_class = Base_Data.totem [in_forge_totem [UnityEngine.Random.Range(0,3)]].totem_class ;
		int totem_key = Base_Data.get_totem_index_by_class_and_level (totem_class, forge_totem_level + 1);
		Game_Data.warehouse_stock.totems [totem_key] ++;
		totem_remain [totem_key] ++;
		for (int i = 0; i < 3; i++) {
			Game_Data.warehouse_stock.totems [in_forge_totem [i]]--;
			in_forge_totem [i] = 0;
		}
		set_forge_btn_state (false);
		into_forge_totem_count = 0;
		forge_totem_level = -1;
		reset_scroll_list ();
		reset_forge ();
	}
}
