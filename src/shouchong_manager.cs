/*
 * Runs the first-purchase gift pack panel. Start sets the price and the hero shown for the
 * channel. init switches between the buy button and the purchased marker according to
 * Game_Data.has_got_first_gift. Test channels buy through server request 1200. Other channels go
 * through purchase_mngr with activity 6. The wide channels also wait five seconds behind a blocker
 * before buy_callback marks the pack as bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class shouchong_manager : Icon_container
{
    public GameObject buy_btn;
    public GameObject has_purchase;
    public GameObject five_star_btn;
    public Activity_purchase purchase_mngr;
    public Image money_icon;
    public Text money_txt;
    public Image hero_icon;
    public Sprite four_star;
    public Sprite five_star;
    public Text hero_name;
    public Text mengxin_title;
    void Start()
    {
        MyButton.Get(five_star_btn).onClick = show_item_info;
        Common.setButtonEventListener(five_star_btn);

        // The price label uses entry 6 of diamond_price_list, the same index passed to
        // apply_buy_activity below.
        money_icon.sprite = Preload.getInstance().money_icon[Define.money_icon_index];
        money_txt.text = Define.diamond_price_list[6];

        // The listed channels show the four-star hero, and every other channel shows the five-star
        // one.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide|| GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN)
        {
            mengxin_title.text = Language_manager.get_value(Define.string_type.Activity, "mengxin_title_four");
            hero_icon.sprite = four_star;
            hero_name.text = Language_manager.get_value(Define.string_type.Activity, "mengxin_four_star");
        }
        else
        {
            mengxin_title.text = Language_manager.get_value(Define.string_type.Activity, "mengxin_title_five");
            hero_icon.sprite = five_star;
            hero_name.text = Language_manager.get_value(Define.string_type.Activity, "mengxin_five_star");
        }
    }



    public void init()
    {
        // Switches between the buy button and the purchased marker; exactly one of them is
        // visible.
        if (!Game_Data.has_got_first_gift)
        {
            buy_btn.SetActive(true);
            has_purchase.SetActive(false);
        }
        else
        {
            buy_btn.SetActive(false);
            has_purchase.SetActive(true);
        }
    }



    /// <summary>
    /// Only one purchase request can be open at a time, guarded by the shared has_call_back flag.
    /// Test channels send request 1200 with ID 7 straight to the game server. Other channels
    /// register a success callback on purchase_mngr before applying the purchase.
    /// </summary>
    public void buy_pack()
    {
        if (!Define.has_call_back) { return; }
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kTest)
        {
            Define.has_call_back = false;

            ActionParam param = new ActionParam();
            param["ID"] = 7;
            NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
            Net.Instance.Send(1200, test_buy, param, true);
            TimeOutManager.getInstance().start_timer();
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide||GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)
        {
            purchase_mngr.success_call_back = zaldevex_buy_callback;
            purchase_mngr.apply_buy_activity(6);
        }
        else
        {
            purchase_mngr.success_call_back = buy_callback;
            purchase_mngr.apply_buy_activity(6);
        }
    }
    void test_buy(ActionResult r)
    {
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        buy_callback();
    }



    /// <summary>
    /// Reloads the game data, marks the first gift as taken, and adds 6 to the cumulative count
    /// used by the leiji reward track. init then hides the buy button.
    /// </summary>
    void buy_callback()
    {
        Define.UI_Root_mngr.reloading_data();
        Game_Data.has_got_first_gift = true;
        Game_Data.leiji_finished_count += 6;
        init();
    }
    /// <summary>
    /// Takes the request lock and shows the blocker, then schedules zaldevex_refresh by name after
    /// 5 seconds. Renaming that method would silently stop the purchase from completing.
    /// </summary>
    void zaldevex_buy_callback()
    {
        Define.has_call_back = false;
        Define.UI_Root_mngr.blocker_on();
        Invoke("zaldevex_refresh", 5);
    }
    /// <summary>
    /// Releases the lock and the blocker before granting, which reverses the steps taken in
    /// zaldevex_buy_callback.
    /// </summary>
    void zaldevex_refresh()
    {
        Define.has_call_back = true;
        Define.UI_Root_mngr.blocker_off();
        buy_callback();
    }
}
