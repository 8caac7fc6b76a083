/*
 * Assigns icons and click handling to a fixed list of UI objects. On first enable, init binds each
 * object's click to show_item_info and picks its sprite from its Info_value component. Class 1
 * uses a fixed currency sprite chosen by type. Classes 2 to 5 look up icon_index in the matching
 * Base_Data table and fetch that icon from Preload.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Icon_container : MonoBehaviour
{
    public List<GameObject> obj_list;

    private bool has_init = false;

    void OnEnable()
    {
        // has_init limits init to the first enable, so re-enabling does not rebind handlers or
        // reload sprites.
        if (!has_init)
        {
            has_init = true;
            init();
        }
    }

    public void init()
    {
        for (int i = 0; i < obj_list.Count; i++)
        {
            MyButton.Get(obj_list[i]).onClick = show_item_info;
            Common.setButtonEventListener(obj_list[i]);
            Info_value m_info = obj_list[i].GetComponent<Info_value>();
            var m_image = obj_list[i].GetComponent<Image>();
            int class_index = m_info.class_index;
            int type_index = m_info.type_index;
            // Class or type values outside the handled cases leave the Image's current sprite
            // unchanged.
            switch (class_index)
            {
                //coins
                case 1:
                    switch (type_index)
                    {
                        case 1: m_image.sprite = Preload.getInstance().GoldSprite; break;
                        case 2: m_image.sprite = Preload.getInstance().ExpSprite; break;
                        case 3: m_image.sprite = Preload.getInstance().DiamondSprite; break;
                        case 4: m_image.sprite = Preload.getInstance().FaithSprite; break;
                        case 5: m_image.sprite = Preload.getInstance().TribeBoomSprite; break;
                    }
                    break;
                //material
                case 2:
                    // type_index selects the data table entry, not the icon, and that entry's
                    // icon_index picks the sprite; a material entry 7 with icon_index 3 shows icon
                    // 3.
                    int icon_index = Base_Data.material[type_index].icon_index;
                    m_image.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, icon_index);
                    break;

                //item
                case 3:
                    icon_index = Base_Data.item[type_index].icon_index;
                    m_image.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM, icon_index);
                    break;
                //totem
                case 4:
                    icon_index = Base_Data.totem[type_index].icon_index;
                    m_image.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM, icon_index);
                    break;
                //fish
                case 5:
                    icon_index = Base_Data.fish[type_index].icon_index;
                    m_image.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, icon_index);
                    break;
            }
        }
    }

    /// <summary>
    /// Subclasses may override this; by default it passes the clicked object with false to
    /// UI_Root_mngr.show_info.
    /// </summary>
    public virtual void show_item_info(GameObject go)
    {
        Define.UI_Root_mngr.show_info(go, false);
    }
}
