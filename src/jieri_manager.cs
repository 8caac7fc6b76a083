/*
 * Drives the festival activity screen: a countdown to the event's end, a purchasable gift pack,
 * and a list of exchange rows that trade a warehouse material for a reward. All content comes from
 * Game_Data.festival_activity. Start builds the themed background and wires the buttons. OnEnable
 * calls init, which fills the gift slots and the exchange grid. Update refreshes the countdown
 * every frame. Purchases and exchange claims use the shared Define.has_call_back flag to block a
 * second request while one is pending. The matching callback grants the goods locally and updates
 * the screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class jieri_manager : Icon_container
{
    public Activity_purchase purchase_mngr;
    public Info_value reward_request_img;
    public GameObject gift_totem_obj;
    public List<Text> gift_item_amount_txt;
    public List<Info_value> gift_info;
    public GameObject buy_btn;
    public RectTransform reward_rect;
    public RectTransform main_bg_rect;
    public Transform bg_container;
    public Text timer_txt;

    private GameObject reward_element;
    private List<GameObject> reward_list = new List<GameObject>();
    private Liberty_Bg bg_mngr;

    /// <summary>
    /// Runs once, after the first OnEnable, so init has already filled the grid by the time the
    /// background and the buttons are set up here.
    /// </summary>
    void Start()
    {
        Common.setButtonEventListener(buy_btn);
        MyButton.Get(buy_btn).onClick -= buy_gift;
        // Assigning onClick replaces any handler left on the button, so buy_gift ends up as its
        // only handler.
        MyButton.Get(buy_btn).onClick = buy_gift;

        MyButton.Get(gift_totem_obj).onClick = show_item_info;
        Common.setButtonEventListener(gift_totem_obj);
        // bg_index selects the background prefab by suffix, so index 2 loads "activity_bg_2". The
        // prefab must carry a Liberty_Bg component, or the text assignments below fail.
        GameObject bg_tmp = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Activity/activity_bg_"+Game_Data.festival_activity.bg_index.ToString()));
        bg_tmp.transform.SetParent(bg_container);
        bg_mngr = bg_tmp.GetComponent<Liberty_Bg>();
        bg_mngr.title_top.text = Game_Data.festival_activity.top_title;
        bg_mngr.info_top_1.text = Game_Data.festival_activity.top_info_1;
        bg_mngr.info_top_2.text = Game_Data.festival_activity.top_info_2;
        bg_mngr.title_bottom.text = Game_Data.festival_activity.bottom_title;
        bg_mngr.info_bottom_1.text = Game_Data.festival_activity.bottom_info_1;
        bg_mngr.info_bottom_2.text = Game_Data.festival_activity.bottom_info_2;
        bg_mngr.info_bottom_3.text = Game_Data.festival_activity.bottom_info_3;
        // Fills the countdown straight away, so it is not blank before the first Update.
        refresh_timer();
    }



    void Update()
    {
        refresh_timer();
    }




    /// <summary>
    /// Runs every frame from Update; once the event has ended it closes every popup and reopens
    /// the activities popup of the channel (the wide one on the wide channels) in place of this screen.
    /// </summary>
    void refresh_timer()
    {
        // DateTime.Now is local time, so ending_time is compared as a local time.
        TimeSpan remain_time = Game_Data.festival_activity.ending_time - DateTime.Now;
        if (remain_time.TotalSeconds <= 0)
        {
            Define.UI_Root_mngr.close_all_popmenus();
            if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN) {
                Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu_wide, true, true, false);
                return;
            }
            Huodong_popmenu_manager manager = Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu, true, true, false);
            return;
        }
        // Whole days are shown by truncation, so 2.7 days remaining displays as 2.
        if (remain_time.TotalDays >= 1)
        {
            timer_txt.text = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "remain_days", ((int)remain_time.TotalDays).ToString());
        }
        else
        {
            // A TimeSpan under one day formats as "hh:mm:ss", sometimes followed by a fraction.
            // The first 8 characters keep only "hh:mm:ss", so 5h 3m 7.25s shows as "05:03:07".
            timer_txt.text = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "remain_time", remain_time.ToString().Substring(0, 8));
        }
    }



    void OnEnable()
    {
        init();
    }



    /// <summary>
    /// Only one purchase request can be open at a time: the shared has_call_back flag is cleared
    /// when a request starts and set again when it finishes. Test channels ask the game server
    /// directly with request 1200. Every other channel goes through purchase_mngr, which is given
    /// the success callback before the purchase is applied.
    /// </summary>
    void buy_gift(GameObject btn_obj)
    {
        if (!Define.has_call_back) { return; }
        if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kTest)
        {
            Define.has_call_back = false;

            ActionParam param = new ActionParam();
            param["ID"] = Game_Data.festival_activity.in_app_purchase_index;
            NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
            Net.Instance.Send(1200, test_buy, param, true);
            TimeOutManager.getInstance().start_timer();
        }
        else if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide|| GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)
        {
            purchase_mngr.success_call_back = zaldevex_buy_callback;
            // The activity index passed here is one less than in_app_purchase_index, so index 3
            // becomes 2.
            purchase_mngr.apply_buy_activity(Game_Data.festival_activity.in_app_purchase_index - 1);
        }
        else
        {
            purchase_mngr.success_call_back = buy_callback;
            purchase_mngr.apply_buy_activity(Game_Data.festival_activity.in_app_purchase_index - 1);
        }
    }
    /// <summary>
    /// Handles the test-channel server reply. It releases the request lock and stops the timeout
    /// before granting the pack.
    /// </summary>
    void test_buy(ActionResult r)
    {
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        buy_callback();
    }



    /// <summary>
    /// Grants each gift item by its class: 2 is a material, 3 an item, 4 a totem, 5 a fish. Any
    /// other class grants nothing. It then marks the gift as bought and hides the buy button, so
    /// the pack cannot be bought again from this screen.
    /// </summary>
    void buy_callback()
    {
        foreach (Item_Pack item in Game_Data.festival_activity.gift_items)
        {
            switch (item.class_index)
            {
                case 2:
                    Game_Data.add_new_material(item.type_index, item.amount);
                    break;
                case 3:
                    Game_Data.add_new_item(item.type_index, item.amount);
                    break;
                case 4:
                    Game_Data.add_new_totem(item.type_index, item.amount);
                    break;
                case 5:
                    Game_Data.add_new_fish(item.type_index, item.amount);
                    break;
            }
        }
        Game_Data.festival_activity.can_buy_gift = false;
        buy_btn.SetActive(false);
    }
    /// <summary>
    /// Grants exactly the same goods and state changes as buy_callback. The wide channels register
    /// this one as their success callback.
    /// </summary>
    void zaldevex_buy_callback()
    {
        foreach (Item_Pack item in Game_Data.festival_activity.gift_items)
        {
            switch (item.class_index)
            {
                case 2:
                    Game_Data.add_new_material(item.type_index, item.amount);
                    break;
                case 3:
                    Game_Data.add_new_item(item.type_index, item.amount);
                    break;
                case 4:
                    Game_Data.add_new_totem(item.type_index, item.amount);
                    break;
                case 5:
                    Game_Data.add_new_fish(item.type_index, item.amount);
                    break;
            }
        }
        Game_Data.festival_activity.can_buy_gift = false;
        buy_btn.SetActive(false);
    }



    /// <summary>
    /// Requires exchanges to have at least one entry, because the request icon shows the condition
    /// of the first exchange. gift_info and gift_item_amount_txt must each hold at least as many
    /// entries as gift_items. Slots beyond gift_items.Count keep whatever they showed before.
    /// </summary>
    public void init()
    {
        reward_request_img.class_index = Game_Data.festival_activity.exchanges[0].conditions.class_index;
        reward_request_img.type_index = Game_Data.festival_activity.exchanges[0].conditions.type_index;
        for (int i = 0; i < Game_Data.festival_activity.gift_items.Count; i++)
        {
            gift_info[i].class_index = Game_Data.festival_activity.gift_items[i].class_index;
            gift_info[i].type_index = Game_Data.festival_activity.gift_items[i].type_index;
            gift_item_amount_txt[i].text = Game_Data.festival_activity.gift_items[i].amount.ToString();
        }
        buy_btn.SetActive(Game_Data.festival_activity.can_buy_gift);

        fill_grid();
        base.init();
    }



    /// <summary>
    /// Resizes the scroll content to fit the exchange rows and fills them in. Rows are created only
    /// when the list is too short. Existing rows are reused, and surplus rows are hidden rather
    /// than destroyed.
    /// </summary>
    void fill_grid()
    {
        int size = Game_Data.festival_activity.exchanges.Count;
        // Height is 120 per row plus 412, with a minimum of 492. For 3 exchanges this gives 772; 0
        // exchanges give 492. For 1 or more rows the minimum never applies, because 1 row already
        // gives 532.
        reward_rect.sizeDelta = Common.set_v2(380f, Mathf.Max(size * 120 + 412, 492));
        // Shifts the content down and the main background up by half the extra height. For 3 rows
        // that is 140 in each direction.
        reward_rect.localPosition = Common.set_v2(0f, -(reward_rect.sizeDelta.y - 492f) / 2f);
        main_bg_rect.localPosition = Common.set_v2(0f, (reward_rect.sizeDelta.y - 492f) / 2f);

        for (int i = 0; i < size; i++)
        {
            if (reward_list.Count <= i)
            {
                if (reward_element == null)
                {
                    reward_element = Resources.Load("Prefabs/UI/festival_element") as GameObject;
                }
                reward_list.Add(GameObject.Instantiate(reward_element));
                reward_list[i].transform.SetParent(reward_rect);
                // Rows are spaced 120 apart and centred on the count. With 3 rows they sit at y
                // -88, -208 and -328. The position is set only when a row is created, so reused
                // rows keep the position they were given back then.
                reward_list[i].transform.localPosition = new Vector3(0, -i * 120 - 268 + size * 60, 0);

                festival_reward_item ctrl = reward_list[i].GetComponent<festival_reward_item>();
                Common.setButtonEventListener(ctrl.btn_obj);
                MyButton.Get(ctrl.btn_obj).onClick -= get_reward;
                // Removing the handler before adding it stops get_reward from being attached twice
                // to the same button.
                MyButton.Get(ctrl.btn_obj).onClick += get_reward;
            }

            GameObject element = reward_list[i];
            element.SetActive(true);
            // Each row receives its own exchange, which get_reward later reads back from the row's
            // component.
            element.GetComponent<festival_reward_item>().init(Game_Data.festival_activity.exchanges[i]);
        }
        if (reward_list.Count > size)
        {
            for (int i = size; i < reward_list.Count; i++)
            {
                reward_list[i].SetActive(false);
            }
        }
    }



    /// <summary>
    /// ctrl and exchange remember the row last clicked, so that get_reward_callback knows which
    /// reward to grant and which material to deduct.
    /// </summary>
    festival_reward_item ctrl;
    Activity_Exchange exchange;
    /// <summary>
    /// The button's parent must carry the festival_reward_item component. The player's stock of the
    /// condition material is checked locally before any request is sent; when it falls short, a tip
    /// is shown and nothing is sent.
    /// </summary>
    void get_reward(GameObject btn_obj)
    {
        if (!Define.has_call_back) { return; }
        ctrl = btn_obj.transform.parent.GetComponent<festival_reward_item>();
        exchange = ctrl.exchange;
        // conditions.type_index is used directly as the index into the warehouse materials.
        int material_amount = Game_Data.warehouse_stock.materials[exchange.conditions.type_index];
        if (material_amount < exchange.conditions.amount)
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "festival_not_enough"));
            return;
        }

        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();

        ActionParam param = new ActionParam();
        param["ID"] = exchange.activity_index;
        param["SubID"] = exchange.activity_sub_id;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1154, get_reward_callback, param, true);
    }



    /// <summary>
    /// Does not look at the server result. It grants the remembered exchange's reward by class (2
    /// material, 3 item, 4 totem, 5 fish) and deducts the condition material locally.
    /// </summary>
    void get_reward_callback(ActionResult r)
    {
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();

        switch (exchange.rewards.class_index)
        {
            case 2:
                Game_Data.add_new_material(exchange.rewards.type_index, exchange.rewards.amount);
                break;
            case 3:
                Game_Data.add_new_item(exchange.rewards.type_index, exchange.rewards.amount);
                break;
            case 4:
                Game_Data.add_new_totem(exchange.rewards.type_index, exchange.rewards.amount);
                break;
            case 5:
                Game_Data.add_new_fish(exchange.rewards.type_index, exchange.rewards.amount);
                break;
        }

        Game_Data.warehouse_stock.materials[exchange.conditions.type_index] -= exchange.conditions.amount;
        refresh_all();

        Common.tip(Language_manager.get_value(Define.string_type.Tip, "festival_get_success"));
    }

    /// <summary>
    /// Refreshes the amount shown on every row, hidden rows included, so they reflect the reduced
    /// material stock.
    /// </summary>
    void refresh_all()
    {
        foreach (GameObject go in reward_list)
        {
            go.GetComponent<festival_reward_item>().refresh_amount();
        }
    }
}
