/*
 * Gold shop page whose only action returns to the shop submenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopJinbi_menu_manager : MonoBehaviour {

    public void back()
    {
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Shop_menu);
    }
}
