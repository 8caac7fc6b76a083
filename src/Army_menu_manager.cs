/*
 * Runs a scrollable menu of buttons, where each button in btn_list is wired to btn_Onclick and
 * named by its list position. The click handler recovers the index from that name. On enable, the
 * menu advances the start-battle tutorial, centres the grid inside its mask and shows red-dot tips
 * for the gods and totem entries. A click opens the gallery popup or switches submenus; the gods
 * and totem entries show a text tip instead while locked. scroll_rect_value_changed hides the
 * bottom arrow once the grid is scrolled past its end.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Army_menu_manager : MonoBehaviour
{
    public List<GameObject> btn_list = new List<GameObject>();

    public RectTransform grid_rect;
    public RectTransform mask_rect;

    public GameObject bottom_arrow;
    public GameObject god_tip;
    public GameObject totem_tip;
    /// <summary>
    /// Unity的method
    /// </summary>
    private void Awake()
    {
        //绑定方法
        for (int i = 0; i < btn_list.Count; i++)
        {
            GameObject item = btn_list[i];
            MyButton.Get(item).onClick = btn_Onclick;
            Common.setButtonEventListener(item);
            // The name encodes the position, so the fourth button becomes "army_btn3". btn_Onclick
            // parses this back, so renaming the objects breaks the mapping.
            item.name = "army_btn" + i;
        }
    }

    private void OnEnable()
    {
        TutoralManager.getInstance().Next(Define.Tutoral_Type.StartBattleTutoral);
        // Centres the grid vertically. With a mask 400 high and a grid 1000 high, y = (400 - 1000)
        // / 2 = -300.
        grid_rect.localPosition = new Vector3(0, (mask_rect.rect.height - grid_rect.rect.height) / 2);
        // Each tip shows only when there is something new or upgradable, that menu is unlocked,
        // and red-dot tips are enabled.
        god_tip.SetActive(Red_Dot.can_godness_upgrade && Common.get_menu_state(Define.UI_submenu.Gods_Menu) && Define.active_red_dot_tip);
        totem_tip.SetActive(Red_Dot.has_new_totem && Common.get_menu_state(Define.UI_submenu.Totem_Hecheng_menu) && Define.active_red_dot_tip);
    }

    //GameObject 类型的方法

    public void btn_Onclick(GameObject go)
    {
        string name = go.name;
        // Strips the prefix set in Awake. A name without that pattern makes int.Parse throw, and
        // an index outside 0 to 4 matches no case.
        int index = int.Parse(name.Replace("army_btn", string.Empty));

        switch (index)
        {
            case 0://gallery
                Gallery_menu_manager gallery_popmenu_manager = Define.UI_Root_mngr.open_popmenu_and_get_manager<Gallery_menu_manager>(Define.UI_popmenu.Tujian_popmenu);
                gallery_popmenu_manager.pop_out();
                break;
            case 1://fights
                // Copies formation data before the formation menu opens. That menu is initialised
                // with init(false) and told to return to the army menu.
                Game_Data.copy_to_formation_plan_list();

                Heros_Format_Menu heroes_format_menu_manager = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Heros_Format_Menu>(Define.UI_submenu.Heroes_format_menu);
                heroes_format_menu_manager.init(false);
                heroes_format_menu_manager.set_toMenuType(Define.UI_submenu.Army_Menu);
                TutoralManager.getInstance().Next(Define.Tutoral_Type.StartBattleTutoral);
                break;
            case 2://heroes
                Heroes_menu_manager heroes_menu_manager = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Heroes_menu_manager>(Define.UI_submenu.Heroes_Menu);
                heroes_menu_manager.set_toMenuType(Define.UI_submenu.Hero_Information_Menu);
                break;
            case 3://gods
                if (Common.get_menu_state(Define.UI_submenu.Gods_Menu) == true)
                {
                    Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Gods_Menu);
                }
                else
                {
                    // The locked tip is this fixed prefix followed by the localized unlock text.
                    string str = "4-5" + Language_manager.get_value(Define.string_type.Tip, "unlock");
                    tip(str);
                }
                
                break;
            case 4://totem
                if (Common.get_menu_state(Define.UI_submenu.Totem_Hecheng_menu) == true)
                {
                    Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Totem_Hecheng_menu);
                }
                else
                {
                    string str = "2-1" + Language_manager.get_value(Define.string_type.Tip, "unlock");
                    tip(str);
                }
                
                break;
        }
    }

    private void tip(string msg)
    {
        // Creates a TextTip prefab and passes the message and the value 2 to its init.
        GameObject obj  = Singleton<ResourcesManager>.GetInstance().CreatePrefab("Prefabs/UI/Tips/TextTip");
        Text_tip tip  = obj.GetComponent<Text_tip>();
        tip.init(msg, 2);
    }

    public void scroll_rect_value_changed()
    {
        bottom_arrow.SetActive(true);
        // Mirrors the centring in OnEnable. With a mask 400 high and a grid 1000 high, the arrow
        // hides once y exceeds (1000 - 400) / 2 = 300.
        if (grid_rect.localPosition.y > (grid_rect.rect.height - mask_rect.rect.height) / 2)
        {
            bottom_arrow.SetActive(false);
        }
    }
}
