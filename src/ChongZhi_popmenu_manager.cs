/*
 * Runs the top-up pop-up, which has two kinds of purchase. The month-card buttons send an activity
 * request, and for some channels a second request is chained before the activity pop-up opens.
 * buy_18 and buy_30 start a store purchase through the Zaldevex_manager singleton and credit
 * diamonds when its success callback fires. Both paths close the shared Define.has_call_back gate
 * and reopen it in their reply or failure handler, and purchase_index carries the chosen product
 * from the buy method into zaldevex_pay_callback.
 */
using SysDefine;
using UnityEngine;
using UnityEngine.UI;
using Hamster.Module;
using DG.Tweening;


public class ChongZhi_popmenu_manager : MonoBehaviour {

    public Diamond_purchase purces;
    /// <summary>
    /// Set by buy_18 or buy_30 before the purchase starts, and read by zaldevex_pay_callback to
    /// pick the reward.
    /// </summary>
    int purchase_index;
	// Use this for initialization
	void Start () {
	
	}
    private void OnEnable() {
        // Refreshes the diamond list every time the pop-up is shown, not only the first time.
        purces.refresh();
    }

    public void close_menu()
    {
        Define.UI_Root_mngr.close_popmenu();
    }


    /// <summary>
    /// Both month-card buttons send the same request.
    /// </summary>
    public void buy_yuekai1()
    {
        apply_activity();
    }

    public void buy_yueka2()
    {
        apply_activity();
    }

    void apply_activity()
    {
        // The gate is closed without being checked first, so this path sends even while another
        // request is pending.
        Define.has_call_back = false;

        ActionParam actionParam = new ActionParam();

        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);

        // For these five channels, the reply first goes to wide_one_bill, which sends a second
        // request; activity_callback runs only after that second request is answered.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN)
        {
            Net.Instance.Send(ActionIDDefine.Cst_Action1120, wide_one_bill, actionParam, true);
        }
        else
        {
            Net.Instance.Send(ActionIDDefine.Cst_Action1120, acitivity_callback, actionParam, true);
        }
        TimeOutManager.getInstance().start_timer();
    }

    void wide_one_bill(ActionResult result)
    {
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(ActionIDDefine.Cst_Action1163, acitivity_callback, null, true);
    }

    void acitivity_callback(ActionResult result)
    {
        Define.has_call_back = true;

        TimeOutManager.getInstance().stop_timer();

        Huodong_popmenu_manager huodong;
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN)
        {
            // The activity pop-up variant follows the same channel split as the request.
            huodong =
             Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu_wide, true, true,false);
        }
        else
        {
            huodong =
            Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu, true, true,false);
        }
           
        huodong.yueka(null);
        if (Define.is_igworks_activity == true)
        {
            IgaworkUtil.AddInAppActivities("huo_dong");
        }

        // The stats event is sent only for three of the five channels named above.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA
            || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN)
        {
            GameStatsManager.getInstance().Event("huo_dong");
        }
    }

    public void buy_18()
    {
        if (Define.has_call_back == false)
        {
            return;
        }

        // Closes the gate, marks a purchase as running and blocks UI input until apply_fails or
        // zaldevex_pay_callback undoes these settings.
        Define.has_call_back = false;
        Define.is_purchasing = true;//正在购买
        Define.UI_Root_mngr.blocker_on();

        TimeOutManager.getInstance().show_mask();

        purchase_index = 11;

        // The callbacks are set again on each buy, so the most recent buy method decides which
        // handlers the singleton calls.
        Zaldevex_manager.Ins().purchase_fails_call_back = apply_fails;
        Zaldevex_manager.Ins().purchase_call_back = zaldevex_pay_callback;
        Zaldevex_manager.Ins().purchase(purchase_index);
    }

    public void buy_30()
    {
        if (Define.has_call_back == false)
        {
            return;
        }

        Define.has_call_back = false;
        Define.is_purchasing = true;//正在购买
        Define.UI_Root_mngr.blocker_on();

        TimeOutManager.getInstance().show_mask();

        purchase_index = 12;

        Zaldevex_manager.Ins().purchase_fails_call_back = apply_fails;
        Zaldevex_manager.Ins().purchase_call_back = zaldevex_pay_callback;
        Zaldevex_manager.Ins().purchase(purchase_index);
    }

    void apply_fails()
    {
        Common.tip(Language_manager.get_value(Define.string_type.Ui,"tip_purchase_fails"));
        // Every flag set by buy_18 or buy_30 is undone here, so the buttons work again after a
        // failed purchase.
        Define.has_call_back = true;

        Define.is_purchasing = false;
        Define.UI_Root_mngr.blocker_off();

        TimeOutManager.getInstance().stop_timer();
    }

    void zaldevex_pay_callback(string receipt)
    {
        Define.UI_Root_mngr.blocker_off();

        Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_success"));

        int reward = 0;

        // Index 11 gives 200 diamonds and index 12 gives 500; any other index gives 0.
        switch (purchase_index)
        {
            case 11:
                reward = 200;
                break;
            case 12:
                reward = 500;
                break;
        }
        Define.UI_Root_mngr.add_diamond(reward);

        Define.has_call_back = true;

        Define.is_purchasing = false;

        TimeOutManager.getInstance().stop_timer();

        // purchase_index is reported to the stats manager after the local state has been restored.
        GameStatsManager.getInstance().unemg_pay(purchase_index);

    }
}
