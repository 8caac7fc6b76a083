/*
 * Runs a six-slot diamond shop. Awake wires every button in btns to press_btn, which records the
 * clicked slot in purchase_index. apply_buy_diamond then either sends a direct server request or
 * starts a channel-specific payment flow chosen by GameSetting.CHANNEL_TYPE. Each flow ends in one
 * of the callbacks below: success handlers credit diamonds, mark the slot's first purchase as
 * used, refresh the labels and clear the shared flags Define.has_call_back and
 * Define.is_purchasing, while failure and cancel handlers only clear them. The success handlers
 * read purchase_index, so it must keep its value from the start of a payment until its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.IO;
using BestHTTP;


public class Diamond_purchase : MonoBehaviour {
	/// <summary>
	/// Zero-based slot from 0 to 5. Shop tables are read at purchase_index + 1, so slots use
	/// entries 1 to 6, and the direct server request sends that same +1 ID.
	/// </summary>
	private int    purchase_index;     //购买的物品

	public List<Sprite>    diamonds_sp = new List<Sprite>();
	/// <summary>
	/// These lists are parallel by slot and are read at indices 0 to 5, so each needs at least six
	/// entries in the same order as btns.
	/// </summary>
	public List<GameObject>    first_purchase_tip = new List<GameObject>();
	public List<GameObject>    btns        = new List<GameObject>();
	public List<Image>     money_img   = new List<Image>();
	public List<Text>      price_txt   = new List<Text>();
	public List<Text>      bouns_txt_list = new List<Text>();

	private void Awake()
	{
		// All buttons share press_btn, which tells the slots apart by comparing the clicked object
		// against btns.
		foreach (GameObject go in btns)
		{
			MyButton.Get(go).onClick = null;
			MyButton.Get(go).onClick = press_btn;
			Common.setButtonEventListener(go);
		}

		for (int i=0; i<6; ++i)
		{
			// Every slot shows the same currency icon, picked by Define.money_icon_index, while
			// price i comes from Define.diamond_price_list[i].
			money_img[i].sprite = Preload.getInstance().money_icon[Define.money_icon_index];
			price_txt[i].text   = Define.diamond_price_list[i].ToString();
		}
	}

	/// <summary>
	/// isFirst false means the slot has not been bought yet, because the success callbacks set it
	/// to true. Such a slot shows its first-purchase text; for example, slot 2 reads key ui_shop_2.
	/// A bought slot shows bonus text only while Define.need_diamond_bouns is on, and otherwise its
	/// tip is hidden.
	/// </summary>
	public void refresh()
	{
		for (int i = 0; i < 6; ++i)
		{
			if (!Game_Data.shop_diamon[i + 1].isFirst)
			{
				bouns_txt_list[i].text = Language_manager.get_value(Define.string_type.Ui, "ui_shop_" + i);
				first_purchase_tip[i].SetActive(true);
			}
			else if (Define.need_diamond_bouns)
			{
				bouns_txt_list[i].text = Language_manager.get_value(Define.string_type.Ui, "ui_shop_bouns_" + i);
				first_purchase_tip[i].SetActive(true);
			}
			else
				first_purchase_tip[i].SetActive(false);
		}
	}


	private void press_btn(GameObject btn)
	{
		// Resetting first means an object that is not in btns falls through to slot 0.
		purchase_index = 0;
		for (int i = 0; i < 6; ++i)
		{
			if (btns[i] == btn)
				purchase_index = i;
		}

		apply_buy_diamond();
	}

	private void apply_buy_diamond()
	{
        // This channel uses no payment SDK: request 1200 carries the 1-based slot ID, and the
        // reply goes to check_callback, which credits the server's DIAMOND value.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kSolnoTix)
        {


            // Clearing has_call_back blocks other actions that check it until check_callback sets
            // it again. The timer started below is stopped in that same callback.
            Define.has_call_back = false;
            ActionParam param1 = new ActionParam();
            param1["ID"] = purchase_index + 1;
            NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
            Net.Instance.Send(1200, check_callback, param1);
            TimeOutManager.getInstance().start_timer();
        }
        else
        {
            // On the SDK path, a purchase still waiting for its callback blocks any new one here.
            if (!Define.has_call_back)
                return;

            // For three specific bundle identifiers, the busy flags, input blocker and timeout
            // mask are not set. Every other build locks the UI here until a callback releases it.
            if (Application.bundleIdentifier != "com.bellevio.m4399" && Application.bundleIdentifier != "com.bellevio.iqiyi" && Application.bundleIdentifier != "com.bellevio.pptv")
            {
                Define.has_call_back = false;
                Define.is_purchasing = true;
                Define.UI_Root_mngr.blocker_on();
                TimeOutManager.getInstance().show_mask();
            }

            // Most cases follow one pattern: getBuyIteminfo describes the slot, pay starts the
            // flow, and fail and success delegates are set. They differ only in the success
            // handler. apply_server_check and android_apply_server_check ask the server to verify
            // the order, while vivo_pay_success credits diamonds from Base_Data with no server
            // request.
            switch (GameSetting.CHANNEL_TYPE)
            {
                case Define.Channel_Type.kMIStory:
                    string buy_iteminfo_mi = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_mi);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = apply_server_check;
                    break;
                case Define.Channel_Type.kVIVOStory:
                    string buy_iteminfo_vivo = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_vivo);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
                    break;
                case Define.Channel_Type.kAiBei:
                case Define.Channel_Type.kCube:
                    string buy_iteminfo_aibei = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_aibei);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
                    break;
                // Only this group of channels also wires a cancel handler, so the user sees a
                // cancel tip instead of the failure tip.
                case Define.Channel_Type.kTencentQQStory:
                case Define.Channel_Type.kTencentWXStory:
                case Define.Channel_Type.kTencentGesture:
                case Define.Channel_Type.kYYBQQStory:
                case Define.Channel_Type.kYYBWxStory:
                    string buy_iteminfo_tencent = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_tencent);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_cancelcallback = apply_cancel;
                    GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
                    break;
                case Define.Channel_Type.kBaidu:
                    string buy_iteminfo_baidu = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_baidu);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = android_apply_server_check;
                    break;
                case Define.Channel_Type.k4399:
                    string buy_iteminfo_4399 = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_4399);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
                    break;
                case Define.Channel_Type.k360:
                    string buy_iteminfo_360 = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_360);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
                    break;
                case Define.Channel_Type.kUC:
                    string buy_iteminfo_uc = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_uc);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = android_apply_server_check;
                    break;
                case Define.Channel_Type.kOPPO:
                    string buy_iteminfo_oppo = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_oppo);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
                    break;
                case Define.Channel_Type.kYoku:
                    string buy_iteminfo_Yoku = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_Yoku);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
                    break;
                case Define.Channel_Type.kMeiZu:
                    string buy_iteminfo_meizu = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_meizu);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
                    break;
                // Success reaches onestore_server_check with a transaction id and receipt, and the
                // callbacks are set before the payment request is made.
                case Define.Channel_Type.kKoreaOneStore:
                    IapSample.Ins().fails_call_back = apply_fails;
                    IapSample.Ins().call_back = onestore_server_check;
                    IapSample.Ins().RequestPaymenet(purchase_index);
                    break;
                case Define.Channel_Type.kKoreaGoogle:
                    // The full chain is: login if needed, then initBill, google_initBill_callback,
                    // searchBill, check_google_pay_callback, purchase, google_server_check,
                    // request 1160, google_callback, and finally check_callback.
                    if (Google_manager.Ins().IsLoginGoogle())
                    {
                        google_initBill_callback();
                    }
                    else
                    {
                        Google_manager.Ins().init_login(google_login_callback, false);
                    }

                    break;
                // Success goes to zaldevex_pay_callback, which credits a fixed amount per slot
                // without asking the server.
                case Define.Channel_Type.kWideA:
                    Zaldevex_manager.Ins().purchase_fails_call_back = apply_fails;
                    Zaldevex_manager.Ins().purchase_call_back = zaldevex_pay_callback;
                    Zaldevex_manager.Ins().purchase(purchase_index);
                    break;
                default:
                    string buy_iteminfo_default = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
                    GameStatsManager.getInstance().pay(buy_iteminfo_default);
                    GameStatsManager.getInstance().pay_failscallback = apply_fails;
                    GameStatsManager.getInstance().pay_successcallback = apply_server_check;
                    break;
            }
        }
    }

    /// <summary>
    /// Undoes every lock set when the purchase began: has_call_back true, is_purchasing false,
    /// blocker off and timer stopped. After that the shop accepts a new purchase.
    /// </summary>
    private void apply_cancel()
    {
        Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_cancel"));
        Define.has_call_back = true;
        Define.is_purchasing = false;
        Define.UI_Root_mngr.blocker_off();
        TimeOutManager.getInstance().stop_timer();
    }


	/// <summary>
	/// Releases the same locks as apply_cancel but shows the failure tip instead.
	/// </summary>
	private void apply_fails()
	{
		Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_fails"));
		Define.has_call_back = true;
		Define.is_purchasing = false;
		Define.UI_Root_mngr.blocker_off();
		TimeOutManager.getInstance().stop_timer();
	}
	/// <summary>
	/// The order info is saved before verification under a key made of the user ID followed by
	/// server_id, which defaults to 1. For example, user 123 on server 2 gives key "1232". If
	/// verification never returns, the order stays in PlayerPrefs; check_callback deletes it once
	/// the server answers.
	/// </summary>
	private void apply_server_check(string _orderInfo)
	{
		Define.UI_Root_mngr.blocker_off();
		string id_str = NetWriter.UserID.ToString() + PlayerPrefs.GetInt("server_id", 1);
		PlayerPrefs.SetString(id_str, _orderInfo);
		Common.apply_server_check(_orderInfo, check_callback);
	}

	/// <summary>
	/// Shared end point for server-confirmed purchases. The amount is the server's DIAMOND field,
	/// so no local first_reward is added here; a first purchase is only recorded, and the labels
	/// are refreshed.
	/// </summary>
	private void check_callback(ActionResult result)
	{
		string id_str = NetWriter.UserID.ToString() + PlayerPrefs.GetInt("server_id", 1);
		PlayerPrefs.DeleteKey(id_str);
		Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_success"));
        if (!Game_Data.shop_diamon[purchase_index + 1].isFirst)
        {
            Game_Data.shop_diamon[purchase_index + 1].isFirst = true;

            refresh();
        }


        // int.Parse throws if DIAMOND is not a plain integer string, and then the rest of this
        // method does not run.
        int diamond = int.Parse(result["DIAMOND"].ToString()); 
        Define.UI_Root_mngr.add_diamond(diamond);
		Define.has_call_back = true;
		Define.is_purchasing = false;

		TimeOutManager.getInstance().stop_timer();
		GameStatsManager.getInstance().unemg_pay(purchase_index);
	}

	/// <summary>
	/// Works like apply_server_check, but the verified reply goes to android_pay_callback, which
	/// works out the amount locally.
	/// </summary>
	private void android_apply_server_check(string _orderInfo)
	{
		Define.UI_Root_mngr.blocker_off();
		string id_str = NetWriter.UserID.ToString() + PlayerPrefs.GetInt("server_id", 1);
		PlayerPrefs.SetString(id_str, _orderInfo);
		Common.apply_server_check(_orderInfo, android_pay_callback);
	}
	
	private void android_pay_callback(ActionResult s)
	{
		string id_str = NetWriter.UserID.ToString() + PlayerPrefs.GetInt("server_id", 1);
		PlayerPrefs.DeleteKey(id_str);

		Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_success"));
		// The amount comes from local shop data: count plus first_reward on the slot's first
		// purchase. For example, count 300 with first_reward 300 gives 600 the first time and 300
		// afterwards.
		int bonus = Base_Data.diamondshopData[purchase_index + 1].count;

		if (!Game_Data.shop_diamon[purchase_index + 1].isFirst)
		{
			Game_Data.shop_diamon[purchase_index + 1].isFirst = true;
			bonus += Base_Data.diamondshopData[purchase_index + 1].first_reward;
			refresh();
		}

		
		Define.UI_Root_mngr.add_diamond(bonus);

		Define.has_call_back = true;
		Define.is_purchasing = false;

		Define.UI_Root_mngr.blocker_off();
		TimeOutManager.getInstance().stop_timer();
		GameStatsManager.getInstance().unemg_pay(purchase_index);

	}


    /// <summary>
    /// Reached straight from the SDK success callback. It removes any pending-order key and credits
    /// count, plus first_reward on a first purchase, the same way android_pay_callback does.
    /// </summary>
    private void vivo_pay_success(string s)
	{
        string id_str = NetWriter.UserID.ToString() + PlayerPrefs.GetInt("server_id", 1);
		PlayerPrefs.DeleteKey(id_str);
        
        
        Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_success"));
        int bonus_diamond = Base_Data.diamondshopData[purchase_index + 1].count;
        if (!Game_Data.shop_diamon[purchase_index + 1].isFirst)
		{
			Game_Data.shop_diamon[purchase_index + 1].isFirst = true;
            bonus_diamond += Base_Data.diamondshopData[purchase_index + 1].first_reward;

			refresh();
		}


        Define.UI_Root_mngr.add_diamond(bonus_diamond);

		Define.has_call_back = true;
		Define.is_purchasing = false;

		Define.UI_Root_mngr.blocker_off();
		TimeOutManager.getInstance().stop_timer();
		GameStatsManager.getInstance().unemg_pay(purchase_index);
	}


    #region 韩国混服相关
    /// <summary>
    /// Hands the transaction id and receipt to the server as request 1158. The reply goes to
    /// check_callback, so the server's DIAMOND value is credited.
    /// </summary>
    private void onestore_server_check(string txid, string receipt)
    {
        Define.UI_Root_mngr.blocker_off();
        ActionParam actionParam = new ActionParam();
        actionParam["txid"] = txid;
        actionParam["signdata"] = receipt;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1158, check_callback, actionParam);
    }

    /// <summary>
    /// Sends the purchase receipt as request 1160, and the answer goes through google_callback.
    /// </summary>
    private void google_server_check(string receipt)
    {
        Define.UI_Root_mngr.blocker_off();
        ActionParam actionParam = new ActionParam();
        actionParam["purchaseInfo"] = receipt;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1160, google_callback, actionParam);

    }

    /// <summary>
    /// Calls OnVerifySuccess on Google_manager, then reuses the normal crediting in check_callback.
    /// </summary>
    private void google_callback(ActionResult result)
    {
        Google_manager.Ins().OnVerifySuccess();
        check_callback(result);
    }

    private void google_login_callback(ActionResult r)
    {
        // The billing-ready callback is assigned before initBill so that it is in place when
        // initBill reports back.
        Google_manager.Ins().initBill_callback = google_initBill_callback;
        Google_manager.Ins().initBill();
    }

    private void google_initBill_callback()
    {
        // check_google_pay_callback is assigned before searchBill so that the purchase step runs
        // when the search reports back.
        Google_manager.Ins().check_google_pay_callback = check_google_pay_callback;
        Google_manager.Ins().searchBill();
    }

    private void check_google_pay_callback()
    {
        // Last step before payment: fail and success handlers are wired, then the slot is
        // purchased, and a successful receipt goes to google_server_check.
        Google_manager.Ins().fails_call_back = apply_fails;
        Google_manager.Ins().call_back = google_server_check;
        Google_manager.Ins().purchase(purchase_index);
    }

    #endregion


    #region Wide A 相关
    private void zaldevex_pay_callback(string receipt)
    {
        Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_success"));
        Define.UI_Root_mngr.blocker_off();
        int diamond = 0;
        // The amounts are fixed per slot here instead of read from Base_Data.
        switch (purchase_index)
        {
            case 0:
                diamond = 60;
                break;
            case 1:
                diamond = 300;
                break;
            case 2:
                diamond = 1280;
                break;
            case 3:
                diamond = 1980;
                break;
            case 4:
                diamond = 3280;
                break;
            case 5:
                diamond = 6480;
                break;
        }
        if (!Game_Data.shop_diamon[purchase_index + 1].isFirst)
        {
            // A first purchase doubles the amount; for example, slot 2 gives 1280 normally and
            // 2560 the first time.
            diamond = diamond * 2;
            Game_Data.shop_diamon[purchase_index + 1].isFirst = true;
            refresh();
        }
        Define.UI_Root_mngr.add_diamond(diamond);
        Define.has_call_back = true;
        Define.is_purchasing = false;

        TimeOutManager.getInstance().stop_timer();
        GameStatsManager.getInstance().unemg_pay(purchase_index);
    }
    #endregion
}
