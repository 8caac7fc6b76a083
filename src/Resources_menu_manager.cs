/*
 * Shows the player's warehouse stock as a scrolling grid, switched between materials, usable items
 * and totems by tabs. On enable it takes the shared grid object and element pool from Define,
 * re-parents the grid into its own scroll view and rebuilds the list for the current tab. A
 * rebuild collects the stocked indices into index_list, sizes the scroll controller with their
 * count and starts fill_grid, which fills pooled elements over several frames. Clicking a filled
 * element opens the warehouse item popup for that entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Resources_menu_manager : MonoBehaviour
{
    public GameObject tag_item_light;
    public GameObject tag_item_dark;
    public GameObject tag_material_light;
    public GameObject tag_material_dark;
    public GameObject tag_totem_light;
    public GameObject tag_totem_dark;
    public GameObject btn_totem_forge;
    public GameObject Scroll_List;
    Scroll_List_controller scroll_ctl;

    RectTransform grid_root_rect;
    int element_count;
    int element_in_one_page;
    Scroll_list_element_container element_container;
    GameObject item_element;
    /// <summary>
    /// Table indices of the current category with stock above zero, in ascending order; fill_grid
    /// reads it by position, so it must be rebuilt before each fill.
    /// </summary>
    List<int> index_list = new List<int>();


    /// <summary>
    /// Selected tab; kept across disable and enable, so reopening shows the last tab used.
    /// </summary>
    Define.Item_class current_item_class = Define.Item_class.Materials;

    void OnEnable()
    {
        // The grid and its element pool are shared through Define, so each enable re-parents the
        // grid under this scroll list and sets its width to 367 before use.
        Define.item_element_list.SetActive(true);
        Define.item_element_list.transform.SetParent(Scroll_List.transform);
        Define.item_element_list.GetComponent<RectTransform>().sizeDelta = Common.set_v2(367, 0f);

        element_container = Define.item_element_container;
        scroll_ctl = Scroll_List.GetComponent<Scroll_List_controller>();
        grid_root_rect = Define.item_element_list.GetComponent<RectTransform>();
        reset_scroll_list_and_btn();
    }

    /// <summary>
    /// Each category's count call also refills index_list, and it runs before fill_grid starts,
    /// which depends on that order.
    /// </summary>
    void reset_scroll_list_and_btn()
    {
        switch (current_item_class)
        {
            case Define.Item_class.Materials:
                scroll_ctl.init(get_material_count(), Define.item_element_list, true);
                set_material_tag(true);
                set_item_tag(false);
                set_totem_tag(false);
                break;
            case Define.Item_class.Use_Items:
                scroll_ctl.init(get_item_count(), Define.item_element_list, true);
                set_material_tag(false);
                set_item_tag(true);
                set_totem_tag(false);
                break;
            case Define.Item_class.Totems:
                scroll_ctl.init(get_totem_count(), Define.item_element_list, true);
                set_material_tag(false);
                set_item_tag(false);
                set_totem_tag(true);
                break;

        }
        // element_count comes from the scroll controller rather than index_list and can be larger;
        // positions past the stocked entries are refreshed without an item.
        element_count = scroll_ctl.get_element_count();
        element_in_one_page = scroll_ctl.get_element_in_one_page();
        StartCoroutine(fill_grid());
    }

    void set_material_tag(bool state)
    {
        tag_material_light.SetActive(state);
        tag_material_dark.SetActive(!state);
    }

    void set_item_tag(bool state)
    {
        tag_item_light.SetActive(state);
        tag_item_dark.SetActive(!state);
    }

    void set_totem_tag(bool state)
    {
        tag_totem_light.SetActive(state);
        tag_totem_dark.SetActive(!state);
    }

    /// <summary>
    /// Index 0 is skipped; indices 1 to item_count - 1 with stock above zero are kept. Example:
    /// items[3] = 2 and items[5] = 0 puts 3 in the list and leaves out 5. The material and totem
    /// counts scan the same way.
    /// </summary>
    int get_item_count()
    {
        index_list.Clear();
        for (int i = 1; i < Define.item_count; i++)
        {
            if (Game_Data.warehouse_stock.items[i] > 0)
            {
                index_list.Add(i);
            }
        }
        return index_list.Count;
    }

    int get_material_count()
    {
        index_list.Clear();
        for (int i = 1; i < Define.material_count; i++)
        {
            if (Game_Data.warehouse_stock.materials[i] > 0)
            {
                index_list.Add(i);
            }
        }
        return index_list.Count;
    }

    int get_totem_count()
    {
        index_list.Clear();
        for (int i = 1; i < Define.totem_count; i++)
        {
            if (Game_Data.warehouse_stock.totems[i] > 0)
            {
                index_list.Add(i);
            }
        }
        return index_list.Count;
    }

    /// <summary>
    /// Work is spread over frames after the first page: elements 0 through element_in_one_page are
    /// filled in one frame, then one per frame. Example: with element_in_one_page 12, indices 0 to
    /// 12 fill at once and 13 onward one each frame.
    /// </summary>
    IEnumerator fill_grid()
    {
        Transform grid_root_trans = Define.item_element_list.transform;

        for (int i = 0; i < element_count; i++)
        {
            // If the user has left this menu, i is pushed past element_count; because it is then
            // above element_in_one_page the coroutine yields once, and the loop ends at the next
            // condition check.
            if (UI_Root_manager.get_current_ui() != Define.UI_submenu.Resources_Menu)
            {
                i = 10000000;
                if (i > element_in_one_page)
                {
                    yield return 1;
                }
                continue;
            }
            // The pool grows only as needed: a new element is instantiated from the cached prefab,
            // parented under the grid, and its controller appended so item_element_ctl stays
            // index-aligned with element_list.
            if (element_container.element_list.Count <= i)
            {
                if (item_element == null)
                {
                    item_element = Resources.Load("Prefabs/UI/item_element") as GameObject;
                }
                element_container.element_list.Add(Instantiate(item_element));
                int element_index = element_container.element_list.Count - 1;
                Common.setButtonEventListener(element_container.element_list[element_index]);
                element_container.element_list[element_index].transform.SetParent(grid_root_trans);
                element_container.item_element_ctl.Add(element_container.element_list[element_index].GetComponent<Scroll_list_element_Item>());
            }

            element_container.element_list[i].SetActive(true);
            // Removing and then assigning keeps a single btn_click handler on each pooled element.
            MyButton.Get(element_container.element_list[i]).onClick -= btn_click;
            MyButton.Get(element_container.element_list[i]).onClick = btn_click;

            if (i < index_list.Count)
            {

                switch (current_item_class)
                {
                    case Define.Item_class.Materials:
                        element_container.item_element_ctl[i].set_and_refresh_element(Define.Item_class.Materials, index_list[i]);
                        break;
                    case Define.Item_class.Use_Items:
                        element_container.item_element_ctl[i].set_and_refresh_element(Define.Item_class.Use_Items, index_list[i]);
                        break;
                    case Define.Item_class.Totems:
                        element_container.item_element_ctl[i].set_and_refresh_element(Define.Item_class.Totems, index_list[i]);
                        break;
                }
            }
            else
            {
                element_container.item_element_ctl[i].set_and_refresh_element();
            }


            if (i > element_in_one_page)
            {
                yield return 1;
            }
        }

        // Pooled elements beyond element_count, left over from a longer list, are hidden from the
        // end downward; leaving the menu stops this by setting i to -1.
        for (int i = element_container.element_list.Count - 1; i >= element_count; i--)
        {
            if (UI_Root_manager.get_current_ui() == Define.UI_submenu.Resources_Menu)
            {
                element_container.element_list[i].SetActive(false);
            }
            else
            {
                i = -1;
            }
        }

        yield return 1;
    }

    /// <summary>
    /// Ignored while a request is pending, when this menu is not current, or on a blank element;
    /// otherwise it opens the warehouse item popup for the element's class and index.
    /// </summary>
    void btn_click(GameObject btn_obj)
    {
        if (!Define.has_call_back)
        {
            return;
        }
        if (UI_Root_manager.get_current_ui() != Define.UI_submenu.Resources_Menu)
        {
            return;
        }

        Scroll_list_element_Item item_ctl = btn_obj.GetComponent<Scroll_list_element_Item>();
        if (item_ctl.is_element_blank())
        {
            return;
        }

        Define.Item_class item_class = item_ctl.get_item_class();
        int item_index = item_ctl.get_item_index();
        Warehouse_item_popmenu menu_manager = Define.UI_Root_mngr.open_popmenu_and_get_manager<Warehouse_item_popmenu>(Define.UI_popmenu.Warehouse_Item_Popmenu, true, true, false);
        menu_manager.init(item_class, item_index, true);
    }

    /// <summary>
    /// Each tab sets the category, shows the totem forge button only on the totem tab, and rebuilds
    /// the list.
    /// </summary>
    public void tag_switch_to_item()
    {
        current_item_class = Define.Item_class.Use_Items;
        btn_totem_forge.SetActive(false);
        reset_scroll_list_and_btn();
    }
    public void tag_switch_to_material()
    {
        current_item_class = Define.Item_class.Materials;
        btn_totem_forge.SetActive(false);
        reset_scroll_list_and_btn();
    }
    public void tag_switch_to_totem()
    {
        current_item_class = Define.Item_class.Totems;
        btn_totem_forge.SetActive(true);
        reset_scroll_list_and_btn();
    }

    /// <summary>
    /// Both navigation buttons are ignored while Define.has_call_back is false, that is, while a
    /// request is still waiting for its reply.
    /// </summary>
    public void back_to_op_menu()
    {
        if (!Define.has_call_back)
        {
            return;
        }
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Op_Menu, true, true);
    }

    public void switch_to_totem_menu()
    {
        if (!Define.has_call_back)
        {
            return;
        }
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Totem_Menu, false, false);
    }
}
