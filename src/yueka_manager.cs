/*
 * Runs the monthly card panel and the second card panel. Each card can be bought or can pay a
 * daily reward. Start fills price and reward labels once, and init rebuilds the button states from
 * Game_Data, so every reply handler calls init, directly or through Get_Activity_Data, to redraw.
 * Buying takes one of three routes: a direct server request on the test channel, purchase_mngr
 * with the zaldevex_* callbacks on the two Wide channels, or purchase_mngr with the buy_*_callback
 * methods on other channels. Some of these callbacks set Game_Data locally, while others reload it
 * from the server.
 */
using System;
using UnityEngine;

using UnityEngine.UI;


public class yueka_manager : MonoBehaviour
{
    public GameObject monthly_buy_btn;
    public GameObject monthly_get_btn;
    public GameObject monthly_remain_obj;
    public GameObject life_remain_obj;
    public Text monthly_remain_txt;
    public Text life_remain_txt;

    public Text life_card_name_txt;

    public GameObject life_buy_btn;
    public GameObject life_get_btn;
    public GameObject month_has_get;
    public GameObject life_has_get;
    public Activity_purchase purchase_mngr;

    public Image money_icon_1, money_icon_2;

    public Text money_txt_1, money_txt_2;

    public Text diamond_reward_txt_1, diamond_reward_txt_2;

    void Start ()
    {
        money_icon_1.sprite = Preload.getInstance().money_icon[Define.money_icon_index];
        money_icon_2.sprite = Preload.getInstance().money_icon[Define.money_icon_index];

        // Indices 7 and 8 of the price list are the same numbers passed to apply_buy_activity for
        // the month and second cards.
        money_txt_1.text = Define.diamond_price_list[7];
        money_txt_2.text = Define.diamond_price_list[8];

        // Indices 2 and 3 are also credited by month_reward_callback and life_reward_callback, so
        // the labels match what a claim gives.
        diamond_reward_txt_1.text = Define.activity_diamond_list[2].ToString();
        diamond_reward_txt_2.text = Define.activity_diamond_list[3].ToString();

        life_card_name_txt.text = Language_manager.get_value(Define.string_type.Activity,Define.life_card_key); 
    }
    public void init()
    {
        // A true todays_month_vip_reward means today's reward is still unclaimed, so the get
        // button shows; false shows the already-claimed marker.
        if(Game_Data.is_month_vip == true)
        {
            monthly_buy_btn.SetActive(false);
            monthly_get_btn.SetActive(Game_Data.todays_month_vip_reward);
            month_has_get.SetActive(!Game_Data.todays_month_vip_reward);
            monthly_remain_obj.SetActive(true);

            // Counts whole calendar days, because both times are cut to midnight: an end time any
            // hour three days from now gives 3.
            monthly_remain_txt.text =
                    Language_manager.get_value_with_inserted_parameter_value
                    (Define.string_type.Activity, 
                    "yueka_remain_time",
                    (Game_Data.month_vip_end_time.Date - System.DateTime.Now.Date).Days.ToString());
        }
        else
        {
            monthly_buy_btn.SetActive(true);
            monthly_get_btn.SetActive(false);
            monthly_remain_obj.SetActive(false);
            month_has_get.SetActive(false);
        }
        if(Game_Data.is_life_vip == true)
        {
            life_buy_btn.SetActive(false);
            life_get_btn.SetActive(Game_Data.todays_life_vip_reward);
            life_has_get.SetActive(!Game_Data.todays_life_vip_reward);
            // When Define.has_life_card is set, the second card shows no remaining-days line.
            if(Define.has_life_card)
            {
                life_remain_obj.SetActive(false);
            }
            else
            {
                life_remain_obj.SetActive(true);
                life_remain_txt.text =
                    Language_manager.get_value_with_inserted_parameter_value
                    (Define.string_type.Activity, "yueka_remain_time",
                     (Game_Data.life_vip_end_time.Date-System.DateTime.Now.Date).Days.ToString());

            }
        }
        else
        {
            life_buy_btn.SetActive(true);
            life_get_btn.SetActive(false);
            life_has_get.SetActive(false);
            life_remain_obj.SetActive(false);
        }
    }
    public void get_month_reward()
    {
        // A pending request makes the tap do nothing; the gate is then closed until
        // month_reward_callback.
        if(Define.has_call_back == false)
        {
            return;
        }

        Define.has_call_back = false;

        ActionParam actionParam = new ActionParam();

        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);

        Net.Instance.Send(ActionIDDefine.Cst_Action1118,month_reward_callback,actionParam,true);

        TimeOutManager.getInstance().start_timer();
    }

    void month_reward_callback(ActionResult result)
    {
        // Credits the same amount shown in diamond_reward_txt_1, then clears the daily flag before
        // init redraws the buttons.
        Define.UI_Root_mngr.add_diamond(Define.activity_diamond_list[2]);

        Game_Data.todays_month_vip_reward = false;

        init();

        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();

        string str = Language_manager.get_value(Define.string_type.Tip, "get_reward");
        Common.tip(str);
    }

    public void get_life_reward()
    {
        if(Define.has_call_back == false)
        {
            return;
        }

        Define.has_call_back = false;

        ActionParam actionParam = new ActionParam();

        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);

        Net.Instance.Send(ActionIDDefine.Cst_Action1119,life_reward_callback,actionParam,true);

        TimeOutManager.getInstance().start_timer();
    }

    void life_reward_callback(ActionResult result)
    {
        // Same as the monthly claim but uses index 3 and the second card's flag.
        Define.UI_Root_mngr.add_diamond(Define.activity_diamond_list[3]);

        Game_Data.todays_life_vip_reward = false;
        init();
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        string str = Language_manager.get_value(Define.string_type.Tip, "get_reward");
        Common.tip(str);
    }

    public void buy_month_vip()
    {
        if(Define.has_call_back == false)
        {
            return;
        }

        // The test channel skips the store and sends ID 8 straight to the server; only this route
        // touches the gate here.
        if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kTest)
        {
            Define.has_call_back = false;

            ActionParam actionParam = new ActionParam();
            actionParam["ID"] = 8;
            NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
            Net.Instance.Send(ActionIDDefine.Cst_Action1200, test_buy_1, actionParam, true);
            TimeOutManager.getInstance().start_timer();
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)
        {
            // The two Wide channels use zaldevex_buy_month_callback, which sets the card state
            // locally instead of reloading it.
            purchase_mngr.success_call_back = zaldevex_buy_month_callback;
            purchase_mngr.apply_buy_activity(7);
        }
        else
        {
            purchase_mngr.success_call_back = buy_month_callback;
            purchase_mngr.apply_buy_activity(7);
        }
    }

    void test_buy_1(ActionResult r)
    {
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();

        // The gate is reopened first, then buy_month_callback calls Get_Activity_Data, which
        // closes it again and restarts the timer for the new request.
        buy_month_callback();
    }

    void buy_month_callback()
    {
        Define.UI_Root_mngr.add_diamond(Define.activity_diamond_list[0]);

        // Adds 30 to the running total, then reloads the activity data; is_month_vip is not set
        // here, so the panel depends on the server reply for it.
        Game_Data.leiji_finished_count += 30;

        Get_Activity_Data();

        if (Define.is_horse_mode == true)
        {
            string huodong = Language_manager.get_value(Define.string_type.Activity, "yueka_title_1");

            string tip = Language_manager.get_value_with_inserted_parameter_value
                (Define.string_type.Tip, "pmd_buyyueka_tip", huodong);

            // In horse mode, the card title is inserted into the pmd_buyyueka_tip text and handed
            // to GameStatsManager.SendPmdSmg.
            GameStatsManager.getInstance().SendPmdSmg(tip);
        }

    }

    void zaldevex_buy_month_callback()
    {
        Define.UI_Root_mngr.add_diamond(Define.activity_diamond_list[0]);
        Game_Data.leiji_finished_count += 30;
        Game_Data.is_month_vip = true;
        Game_Data.todays_month_vip_reward = true;
        // The end time is set 30 days from now on the device clock, so the remaining-days line in
        // init starts at 30.
        Game_Data.month_vip_end_time = System.DateTime.Now.AddDays(30.0d);

        if (Define.is_horse_mode == true)
        {
            string huodong = Language_manager.get_value(Define.string_type.Activity, "yueka_title_1");

            string tip = Language_manager.get_value_with_inserted_parameter_value
                (Define.string_type.Tip, "pmd_buyyueka_tip", huodong);

            GameStatsManager.getInstance().SendPmdSmg(tip);
        }
        init();
    }

    public void buy_life_vip()
    {
        if(Define.has_call_back == false)
        {
            return;
        }

        // Test channel route for the second card, with ID 8 replaced by 9.
        if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kTest)
        {
            Define.has_call_back = false;

            ActionParam actionParam = new ActionParam();
            actionParam["ID"] = 9;
            NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
            Net.Instance.Send(ActionIDDefine.Cst_Action1200, test_buy_2, actionParam, true);
            TimeOutManager.getInstance().start_timer();
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)
        {
            purchase_mngr.success_call_back = zaldevex_buy_life_callback;
            purchase_mngr.apply_buy_activity(8);
        }
        else
        {
            purchase_mngr.success_call_back = buy_life_callback;
            purchase_mngr.apply_buy_activity(8);
        }
    }

    void test_buy_2(ActionResult r)
    {
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();

        buy_life_callback();
    }

    void buy_life_callback()
    {
        Define.UI_Root_mngr.add_diamond(Define.activity_diamond_list[1]);

        // Sets the second card's state locally, adding 98 to the total and ending 30 days from
        // now, with no server reload.
        Game_Data.leiji_finished_count += 98;
        Game_Data.is_life_vip = true;
        Game_Data.todays_life_vip_reward = true;
        Game_Data.life_vip_end_time = System.DateTime.Now.AddDays(30.0d);

        if (Define.is_horse_mode == true)
        {
            string huodong = Language_manager.get_value(Define.string_type.Activity, Define.life_card_key);

            string tip = Language_manager.get_value_with_inserted_parameter_value
                (Define.string_type.Tip, "pmd_buyyueka_tip", huodong);

            GameStatsManager.getInstance().SendPmdSmg(tip);
        }

        init();
    }

    void zaldevex_buy_life_callback()
    {
        Define.UI_Root_mngr.add_diamond(Define.activity_diamond_list[1]);

        // Adds 68 to the total and reloads from the server instead of setting is_life_vip locally.
        Game_Data.leiji_finished_count += 68;

        Get_Activity_Data();

        if (Define.is_horse_mode == true)
        {
            string huodong = Language_manager.get_value(Define.string_type.Activity, Define.life_card_key);

            string tip = Language_manager.get_value_with_inserted_parameter_value
                (Define.string_type.Tip, "pmd_buyyueka_tip", huodong);

            GameStatsManager.getInstance().SendPmdSmg(tip);
        }
    }


    /// <summary>
    /// Closes the gate without checking it, so callers can chain it right after another reply
    /// handler.
    /// </summary>
    void Get_Activity_Data()
    {
        Define.has_call_back = false;

        ActionParam actionParam = new ActionParam();

        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);

        // Define.has_life_card chooses which of the two activity requests is sent; both replies go
        // to Activity_Callback.
        if (Define.has_life_card == true)
        {
            Net.Instance.Send(ActionIDDefine.Cst_Action1117, Activity_Callback, actionParam, true);
        }
        else
        {
            Net.Instance.Send(ActionIDDefine.Cst_Action1162, Activity_Callback, actionParam, true);
        }

        TimeOutManager.getInstance().start_timer();
    }

    void Activity_Callback(ActionResult actionResult)
    {
        Define.has_call_back = true;

        TimeOutManager.getInstance().stop_timer();
        // Redraws the panel from whatever the request handler stored in Game_Data.
        init();
    }
}
