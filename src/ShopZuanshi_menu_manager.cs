/*
 * Lists the diamond packs from Game_Data.shop_diamon in a scrolling grid and buys one through the
 * server. init, started from OnEnable, sizes the grid, then fills reused rows or creates new ones
 * from a prefab, wiring each button to item_clik. Rows are hidden but never destroyed. A click
 * stores the pack id and sends kBuyDiamond under the shared Define.has_call_back lock, and
 * BuyDiamondCallback adds the diamonds. scroll_rect_value_changed hides the arrow once the grid
 * reaches its far end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ShopZuanshi_menu_manager : MonoBehaviour {

    /// <summary>
    /// The prefab is loaded on first need and reused afterwards.
    /// </summary>
    private GameObject shop_element;
    public RectTransform mask_rect;
    public RectTransform grid_rect;
    public GameObject arrow;
    /// <summary>
    /// Rows created so far; this list only grows.
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();
    private int select_id;  //记录玩家结算时的id 

    /// <summary>
    /// All the work runs before the single yield, so it finishes inside the StartCoroutine call.
    /// </summary>
    IEnumerator init()
    {
        change_grid_size(Game_Data.shop_diamon.Count);
        // With fewer packs than rows, the first leg rows are filled by key i + 1 and the rest are
        // hidden. For example, 3 packs over 5 rows fills keys 1 to 3 and hides rows 3 and 4.
        if (Game_Data.shop_diamon.Count < itemList.Count && itemList.Count != 0)
        {
            int leg = Game_Data.shop_diamon.Count;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (i + 1 <= leg)
                {
                    itemList[i].SetActive(true);
                    shop_item item_info = itemList[i].GetComponent<shop_item>();
                    DiamondShop_Data data = Game_Data.shop_diamon[i + 1];
                    item_info.nameText.text = data.count+  Language_manager.get_value(Define.string_type.Item,"diamond_name");
                    item_info.infoText.text = data.detail;
                    item_info.spriceText.text = "" + data.cost;
                    item_info.id = i + 1;
                    item_info.mask.SetActive(false);
                    // Assigning replaces any handler left from an earlier fill, so repeated
                    // enables do not stack item_clik.
                    MyButton.Get(item_info.ButtonObj).onClick = null;
                    MyButton.Get(item_info.ButtonObj).onClick = item_clik;
                    Common.setButtonEventListener(item_info.ButtonObj);
                }
                else
                {
                    itemList[i].SetActive(false);
                }
            }
        }
        else
        {
            int index = 0;
            int item_leg = itemList.Count;
            // Otherwise, packs fill rows in the dictionary's enumeration order, reusing rows first
            // and then creating one per extra pack. Each row's id is the pack's own id.
            foreach (DiamondShop_Data data in Game_Data.shop_diamon.Values)
            {
                if (index < item_leg)
                {
                    itemList[index].SetActive(true);
                    shop_item item_info = itemList[index].GetComponent<shop_item>();
                    item_info.nameText.text = data.count + Language_manager.get_value(Define.string_type.Item, "diamond_name");
                    item_info.infoText.text = data.detail;
                    item_info.spriceText.text = "" + data.cost;
                    item_info.id = data.id;
                    item_info.mask.SetActive(false);
                    MyButton.Get(item_info.ButtonObj).onClick = null;
                    MyButton.Get(item_info.ButtonObj).onClick = item_clik;
                    Common.setButtonEventListener(item_info.ButtonObj);
                }
                else
                {
                    if (shop_element == null)
                    {
                        shop_element = Resources.Load("Prefabs/UI/shop_element") as GameObject;

                    }
                    GameObject item = Instantiate(shop_element);
                    item.transform.parent = grid_rect.transform;
                    shop_item item_info = item.GetComponent<shop_item>();
                    itemList.Add(item);
                    item_info.nameText.text = data.count + Language_manager.get_value(Define.string_type.Item, "diamond_name");
                    item_info.infoText.text = data.detail;
                    item_info.spriceText.text = "" + data.cost;
                    item_info.id = data.id;
                    item_info.mask.SetActive(false);
                    MyButton.Get(item_info.ButtonObj).onClick = null;
                    MyButton.Get(item_info.ButtonObj).onClick = item_clik;
                    Common.setButtonEventListener(item_info.ButtonObj);
                }
                index++;
            }
        }
        yield return null;
    }
    private void OnEnable()
    {
        StartCoroutine(init());
    }
    public void item_clik(GameObject go)
    {
        if (!Define.has_call_back)
        {
            return;
        }
        shop_item item_info = go.transform.parent.GetComponent<shop_item>();

        // The key into shop_diamon that BuyDiamondCallback uses.
        select_id = item_info.id; //保存选择 id
        apply_buy_diamon();//发送装备钻石请求
    }


    void apply_buy_diamon()  //发送装备钻石请求
    {
        ActionParam parameter = new ActionParam();
        parameter["DiamondID"] = select_id;

        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
        Net.Instance.Send(Net.NetType.kBuyDiamond, BuyDiamondCallback, parameter);
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    void BuyDiamondCallback(ActionResult actionResult)
    {
        // Releases the lock before granting diamonds.
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        // The first-purchase bonus is decided from the local isFirst flag; it is set after the
        // first success, so later buys give count only.
        DiamondShop_Data data = Game_Data.shop_diamon[select_id];
        if (!data.isFirst)   //首次购买额外赠送
        {
            Define.UI_Root_mngr.add_diamond(data.count + data.first_reward);
            Game_Data.shop_diamon[select_id].isFirst = true;   //将道具购买设置为非首次购买
        }
        else
        {
            Define.UI_Root_mngr.add_diamond(data.count);
        }
       
    }

    /// <summary>
    /// Returns to the shop submenu.
    /// </summary>
    public void back()
    {
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Shop_menu);

    }

    public void scroll_rect_value_changed()
    {
        arrow.SetActive(true);
        // change_grid_size starts the grid at minus half the overflow. The arrow hides once y
        // passes plus half, which is the far end of the scroll.
        if (grid_rect.localPosition.y > (grid_rect.rect.height - mask_rect.rect.height) / 2)
        {
            arrow.SetActive(false);
        }
    }

    private void change_grid_size(int count)
    {
        // Reserves at least four rows of height, each row 116 with 4 between: 6 packs give 716,
        // and 2 packs give 476.
        if (count < 4)
        {
            count = 4;
        }

        grid_rect.sizeDelta = new Vector2(416, 116 * count + 4 * (count - 1));
        // Offsets by half the difference between the mask and grid heights, which is negative when
        // the grid is taller.
        grid_rect.localPosition = new Vector2(0, (mask_rect.rect.height - grid_rect.rect.height) / 2);
    }
}
