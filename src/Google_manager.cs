using UnityEngine;
using System;
using System.Collections.Generic;
using Model.ConstDefine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class Google_manager : MonoBehaviour
{
    private static Google_manager _ins;

    public delegate void PurchaseCallBack(string code_str);
    public delegate void PurchaseFailCallBack();
    private System.Action<ActionResult> loading_callback;

    private bool has_init = false;
    private bool has_purchase_init = false;
    private bool is_google_account = false;

    public PurchaseCallBack call_back;
    public PurchaseFailCallBack fails_call_back;
    public PurchaseFailCallBack initBill_callback;

    private int purchase_id = 0;

    public static Google_manager Ins()
    {
        if (_ins == null)
        {
            _ins = GameObject.Find("XXX").AddComponent<Google_manager>();
            _ins.init();
        }
		return _ins;
    }

    private string[] productIds = new string[] { "60zuan", "300zuan", "1280zuan", "1980zuan", "3280zuan", "6480zuan", "libao", "yueka", "zhongshenka", "chengzhang", "libao1100", "libao3300", "libao5500" };
    private string[] p_name = new string[] { "zuan_shi_bao_1", "zuan_shi_bao_2", "zuan_shi_bao_3", "zuan_shi_bao_4", "zuan_shi_bao_5", "zuan_shi_bao_6", "meng_xin_li_bao", "yue_ka", "ji_ka", "cheng_zhang_ji_hua", "xiao_li_bao", "zhong_li_bao", "da_li_bao" };

    private void init()
    {
        switch (GameSetting.CHANNEL_TYPE)
        {
            case Define.Channel_Type.kKoreaGoogle:
                productIds = new string[] { "60zuan", "300zuan", "1280zuan", "1980zuan", "3280zuan", "6480zuan", "libao", "yueka", "zhongshenka", "chengzhang", "libao1100", "libao3300", "libao5500" };
                p_name = new string[] { "zuan_shi_bao_1", "zuan_shi_bao_2", "zuan_shi_bao_3", "zuan_shi_bao_4", "zuan_shi_bao_5", "zuan_shi_bao_6", "meng_xin_li_bao", "yue_ka", "ji_ka", "cheng_zhang_ji_hua", "xiao_li_bao", "zhong_li_bao", "da_li_bao" };
                break;
        }
    }

    public void initBill()
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        Debug.Log("initBill开始");
        #endif
        sdk_call("initBill");
    }

    public void onInitBillSuccess(string error)
    {
        Debug.Log("initBill成功");
        if (initBill_callback != null)
        {
            initBill_callback();
        }
    }

    public void onInitBillFail(string error)
    {
        Debug.Log("initBill失败");
        initBill();
    }
		
    public void init_login(System.Action<ActionResult> callback, bool is_g_account)
    {
        loading_callback = callback;
        is_google_account = is_g_account;
        Debug.Log("登陆谷歌" + is_g_account);
        sdk_call("loginGoogle");
    }

    private void OnSuccess(string msg)
    {
        Debug.Log("登陆成功");
        if (!is_google_account)
        {
            loading_callback(null);
        }
        else
        {
            string[] strs = msg.Split('|');
            //用户id
            string uid = strs[0];
            //session
            string session = strs[1];
            GameSetting.Instance.RetailID = "0083";
            GameSetting.Instance.FB_UID = uid;
            GameSetting.Instance.FB_Session = session;
            NetWriter.SetUrl(GameSetting.PassportUrl, ResponseContentType.Json);
            Net.Instance.Send((int)ClientOpcode.OtherPlatformCheck, loading_callback, null);

            Define.has_call_back = false;
            TimeOutManager.getInstance().start_timer();
        }
    }

    private void OnFail(string error)
    {
        Debug.Log("error:" + error);
    }

    public void purchase(int id)
    {
        Debug.Log("开始支付" + id);
        sdk_call("purchase", productIds[id]);
    }

    // The store SDK, through the Android bridge: it answers by a message to this object.
    private void sdk_call(string method, params object[] args)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("setGameObjectName", gameObject.name);
        jo.Call(method, args);
    }

    public void OnVerifySuccess() {
        Debug.Log("消耗1");
    }
    public void OnVerifySuccess(string pid)
    {
        Debug.Log("消耗2");
    }

    public void verifyPurchase(string data)
    {
        Debug.Log("verifyPurchase 传服务器验证:" + data);
        if (call_back != null)
        {
            call_back(data);
        }
    }

    public void OnPurchasFail(string data)
    {
        Debug.Log("支付失败");
        if (fails_call_back != null)
        {
            fails_call_back();
        }

    }

    #region 补单功能:查询丢单并依次消耗掉;
    public bool IsLoginGoogle()
    {
        return false;
    }

    public void searchBill()
    {
        Debug.Log("查询丢单");
        sdk_call("searchBill");
    }


    private List<PurchaseOriInfo> PurchaseInfoList;

    List<string> PurchaseJsonList=new List<string> ();

    public PurchaseFailCallBack check_google_pay_callback;

    public void verifyLastPayinfos(string data)
    {
        Debug.Log("验证丢单");
        Debug.Log ("verifyLastPayinfos:" +
            data);

        PurchaseInfoList = JsonConvert.DeserializeObject<List<PurchaseOriInfo>>(data);
        PurchaseJsonList.Clear();
        foreach (var item in PurchaseInfoList)
        {
            var json= JsonConvert.SerializeObject(item);
            Debug.Log (json);
            PurchaseJsonList.Add (json);
        }

        index = 0;

        VerifyLostPays(null);

    }

    int index =0;
    string currentProductId;

    public void VerifyLostPays(GameObject go){
        Debug.Log ("处理丢单1");

        currentProductId = PurchaseInfoList [index].productId;
        if (PurchaseInfoList[index].purchaseState != 0) {
            VerifyLostPaysCallback (null);
            return;
        }
        ActionParam param=new ActionParam();
        param["purchaseInfo"]=PurchaseJsonList[index];
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
        Net.Instance.Send((int)ClientOpcode.ClientOpcode_VerifyPurchase, VerifyLostPaysCallback, param);
    }

    private void VerifyLostPaysCallback(ActionResult actionResult)
    {
        Debug.Log ("处理丢单2");

        OnVerifySuccess (currentProductId);
        index++;
        if (index <= PurchaseJsonList.Count - 1) {
            VerifyLostPays (null);
        } else {
            Common.tip (Language_manager.get_value (Define.string_type.Tip, "cope_with_lost_bill"));
            Define.has_call_back = true;
            Define.is_purchasing = false;
            TimeOutManager.getInstance ().stop_timer ();
            Define.UI_Root_mngr.blocker_off ();
            Define.UI_Root_mngr.reloading_data ();
        }
    }

    private void noVerifyPurchase(string str)
    {
        Debug.Log("没有丢单");
        if (check_google_pay_callback != null)
        {
            check_google_pay_callback();
        }

    }
    #endregion
}

public class PurchaseOriInfo
{
    /// <summary>
    /// 谷歌订单Id，可以自己保留用来查询
    /// </summary>
    /// <value>The identifier of the order.</value>
    public string orderId { get; set; }

    /// <summary>
    /// 包名
    /// </summary>
    /// <value>The name of the package.</value>
    public string packageName { get; set; }

    public string productId { get; set; }

    public long purchaseTime { get; set; }

    public int purchaseState { get; set; }

    /// <summary>
    /// 额外信息：大于六个汉字;用来传自己用户id
    /// </summary>
    /// <value>The developer payload.</value>
    public string developerPayload { get; set; }

    public string purchaseToken { get; set; }

    public string signature { get; set; }

}
