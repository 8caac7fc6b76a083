/*
 * Starts an in-app purchase for an item index and reacts to how it ends. apply_buy_activity stores
 * the index and returns early in two cases: when the channel is the default value, or when
 * Define.has_call_back shows an earlier purchase is still waiting. Otherwise it may raise the
 * blocker and timeout mask, then picks a payment path by GameSetting.CHANNEL_TYPE and registers
 * this component's fail, cancel and success handlers on that path's manager. Success either goes
 * through a server request first or completes directly. Every success completion shows a tip,
 * fires success_call_back once, clears the purchasing flags, stops the timer and calls unemg_pay
 * with the stored index.
 */
using UnityEngine;

public class Activity_purchase : MonoBehaviour
{
    public delegate void SuccessCallBack();

    /// <summary>
    /// Set on each apply_buy_activity call. It is read later by check_google_pay_callback and by
    /// the completion handlers when they call purchase and unemg_pay.
    /// </summary>
    private int  purchase_index;     //活动当前购买次数记录：为了表明购买的东西      

	/// <summary>
	/// Invoked by a successful completion and then set to null, so a caller must assign it again
	/// before each purchase.
	/// </summary>
	public SuccessCallBack 	success_call_back;

    public void apply_buy_activity(int index)
    {
        purchase_index = index;

        // The default channel value stops the purchase with a tip before any flag or UI state is
        // changed.
        if (GameSetting.CHANNEL_TYPE == default(Define.Channel_Type))
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "temporary_forbiden"));
            return;
        }

        // has_call_back is false while an earlier purchase awaits its result. The cancel, fail and
        // success completion handlers set it back to true.
        if (!Define.has_call_back)
        {
            return;
        }

        // When the bundle identifier is none of these three, the purchase is marked in progress
        // and input is blocked. For the three listed, nothing is set here, so has_call_back stays
        // true and a repeated call passes the guard above.
        if (Application.bundleIdentifier != "com.bellevio.m4399" &&
            Application.bundleIdentifier != "com.bellevio.iqiyi" &&
            Application.bundleIdentifier != "com.bellevio.pptv")
        {
            Define.has_call_back = false;
            Define.is_purchasing = true;
            Define.UI_Root_mngr.blocker_on();
            TimeOutManager.getInstance().show_mask();
        }

        // Each GameStatsManager branch looks up the item name for the index, starts pay, then
        // registers handlers. The branches differ only in whether success goes to
        // apply_server_check or to vivo_pay_success, and whether a cancel handler is set.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kMIStory)
        {
            
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = apply_server_check;

        }
        else if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kVIVOStory)
        {
            
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kAiBei || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kCube)
        {
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kTencentQQStory ||
                 GameSetting.CHANNEL_TYPE == Define.Channel_Type.kTencentWXStory ||
                 GameSetting.CHANNEL_TYPE == Define.Channel_Type.kTencentGesture ||
                 GameSetting.CHANNEL_TYPE == Define.Channel_Type.kYYBQQStory     ||
                 GameSetting.CHANNEL_TYPE == Define.Channel_Type.kYYBWxStory
                 )
        {
            // Only these channels register pay_cancelcallback, which resets state with the cancel
            // tip instead of the fail tip.
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_cancelcallback = apply_cancel;
            GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
        }
        else if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kBaidu)
        {
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = apply_server_check;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.k4399)
        {         
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.k360)
        {
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kUC)
        {
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = apply_server_check;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kOPPO)
        {
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kYoku)
        {
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kMeiZu)
        {
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = vivo_pay_success;
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kKoreaOneStore)
        {
            // This path reports a transaction id and a receipt, which onestore_server_check sends
            // to the server.
            IapSample ios = IapSample.Ins();
            ios.fails_call_back = apply_fails;
            ios.call_back = onestore_server_check;            
            ios.RequestPaymenet(purchase_index);
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kKoreaGoogle)
        {
        // If Google_manager reports a logged-in account, billing search starts at once. Otherwise
        // init_login runs first, and google_login_callback continues the chain into initBill.
        if (Google_manager.Ins().IsLoginGoogle())
            {
                google_initBill_callback();
            }
            else
            {
                Google_manager.Ins().init_login(google_login_callback, false);
            }          
        }
        else if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)
        {
            // Success on this path completes without any server request.
            Zaldevex_manager.Ins().purchase_fails_call_back = apply_fails;
            Zaldevex_manager.Ins().purchase_call_back = zaldevex_pay_callback;
            Zaldevex_manager.Ins().purchase(purchase_index);
        }
        else
        {
            // Any channel not matched above uses the GameStatsManager path with a server check.
            string itemName = GameStatsManager.getInstance().getBuyIteminfo(purchase_index);
            GameStatsManager.getInstance().pay(itemName);
            GameStatsManager.getInstance().pay_failscallback = apply_fails;
            GameStatsManager.getInstance().pay_successcallback = apply_server_check;
        }
    }

    /// <summary>
    /// Undoes the flags, blocker and timer set before payment so another purchase can start.
    /// purchase_index and success_call_back are left as they are.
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
    /// Same reset as apply_cancel with the fail tip. success_call_back is kept, so it can still
    /// fire on a later successful purchase.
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
    /// Stores the order info in PlayerPrefs under the user id followed by the server id before the
    /// server request. For example, user 1001 with no stored server_id gives the key "10011".
    /// check_callback deletes the same key when the server replies.
    /// </summary>
    private void apply_server_check(string _orderInfo)
    {
        Define.UI_Root_mngr.blocker_off();
        string tempData = NetWriter.UserID.ToString() + PlayerPrefs.GetInt("server_id", 1).ToString();
        PlayerPrefs.SetString(tempData, _orderInfo);
        Common.apply_server_check(_orderInfo, check_callback);       
    }

    /// <summary>
    /// Shared completion for the server-checked paths, including the one-store and Google requests.
    /// It does not read result.
    /// </summary>
    private void check_callback(ActionResult result)
    {
        string tempData = NetWriter.UserID.ToString() + PlayerPrefs.GetInt("server_id", 1).ToString();
        PlayerPrefs.DeleteKey(tempData);
        Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_success"));
        // The null check covers purchases started without a caller callback. Clearing the field
        // stops one purchase from firing it twice.
        if (success_call_back != null)
		{
			success_call_back();
			success_call_back = null;
        }
        
        Define.has_call_back = true;
        Define.is_purchasing = false;
        TimeOutManager.getInstance().stop_timer();
        GameStatsManager.getInstance().unemg_pay(purchase_index);      
    }

    /// <summary>
    /// Completes directly without a server request. It still deletes the pending-order key, and
    /// unlike check_callback it turns the blocker off itself.
    /// </summary>
    private void vivo_pay_success(string s)
    {
        string tempData = NetWriter.UserID.ToString() + PlayerPrefs.GetInt("server_id", 1).ToString();
        PlayerPrefs.DeleteKey(tempData);
        Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_success"));
        if (success_call_back != null)
		{
			success_call_back();
			success_call_back = null;
        }

        Define.has_call_back = true;
        Define.is_purchasing = false;
        Define.UI_Root_mngr.blocker_off();
        TimeOutManager.getInstance().stop_timer();
        GameStatsManager.getInstance().unemg_pay(purchase_index);
    }

    /// <summary>
    /// Sends request 1158 carrying txid and signdata. The reply goes to the shared check_callback,
    /// and the URL is set on NetWriter just before sending.
    /// </summary>
    private void onestore_server_check(string txid,string receipt)
    {
        Define.UI_Root_mngr.blocker_off();
        ActionParam param = new ActionParam();
        param["txid"] = txid;
        param["signdata"] = receipt;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1158, check_callback, param, true);
    }
    /// <summary>
    /// Sends request 1160 with the receipt as purchaseInfo. Its reply goes through google_callback.
    /// </summary>
    private void google_server_check(string receipt)
    {
        Define.UI_Root_mngr.blocker_off();
        ActionParam param = new ActionParam();
        param["purchaseInfo"] = receipt;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1160, google_callback, param, true);
    }

    /// <summary>
    /// Calls OnVerifySuccess on Google_manager before the shared completion runs.
    /// </summary>
    private void google_callback(ActionResult result)
    {
        Google_manager.Ins().OnVerifySuccess();
        check_callback(result);
    }

    /// <summary>
    /// Chain order: login, initBill, google_initBill_callback, searchBill,
    /// check_google_pay_callback, purchase, google_server_check. The login result r is not read.
    /// </summary>
    private void google_login_callback(ActionResult r)
    {
        Google_manager.Ins().initBill_callback = google_initBill_callback;
        Google_manager.Ins().initBill();             
    }
    
    private void google_initBill_callback()
    {
        Google_manager.Ins().check_google_pay_callback = check_google_pay_callback;       
        Google_manager.Ins().searchBill();        
    }

    /// <summary>
    /// Registers the fail and success handlers before purchase is called with the index stored by
    /// apply_buy_activity.
    /// </summary>
    private void check_google_pay_callback()
    {
        Google_manager.Ins().fails_call_back = apply_fails;
        Google_manager.Ins().call_back = google_server_check;
        Google_manager.Ins().purchase(purchase_index);     
    }

    //WideA
    private void zaldevex_pay_callback(string receipt)
    {
        // Completes without a server request or PlayerPrefs key, turning the blocker off first.
        Define.UI_Root_mngr.blocker_off();
        Common.tip(Language_manager.get_value(Define.string_type.Ui, "tip_purchase_success"));

        if (success_call_back != null)
        {
            success_call_back();
            success_call_back = null;
        }

        Define.has_call_back = true;
        Define.is_purchasing = false;
        TimeOutManager.getInstance().stop_timer();
        GameStatsManager.getInstance().unemg_pay(purchase_index);
    }
}
