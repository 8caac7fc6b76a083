/*
 * Connects Unity game code to the current Android activity and turns its string callbacks into
 * game actions. Ins lazily adds one instance to a scene object, and init gives the activity that
 * object's name. login and purchase save caller state before they call Java. The named callback
 * methods later parse the strings that come back. They either fill GameSetting and start the
 * passport request with its timer, or pass purchase results to the assigned delegates.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using LitJson;
using Newtonsoft.Json;
using Zaldevex_Purchase;

public class Zaldevex_manager : MonoBehaviour {
    static Zaldevex_manager _ins;
    AndroidJavaObject jo;
    System.Action<ActionResult> loading_callback;
    int purchase_id;
    /// <summary>
    /// prices and des are parallel arrays indexed by purchase index. Each holds 14 entries, so
    /// valid indexes are 0 to 13.
    /// </summary>
    public static string[] prices = { "6", "30", "128", "198", "328", "648", "6","30","68", "98","6","18","30","1" };
    public static string[] des = {"60钻石","300钻石","1280钻石","1980钻石","3280钻石","6480钻石","萌新礼包",
                                      "月卡","超级月卡","番薯计划","6元礼包","18元礼包","30元礼包","1元礼包"  };

    /// <summary>
    /// Creates the singleton on first use by adding the component to the scene object found by
    /// name, and runs init once. Later calls return the same instance.
    /// </summary>
    public static Zaldevex_manager Ins() {
        if (_ins==null) {
            _ins=GameObject.Find("XXX").AddComponent<Zaldevex_manager>();
            _ins.init();
        }
        return _ins;
    }
    
    /// <summary>
    /// jo is set only here, so every other method that calls Java depends on init having run first.
    /// </summary>
    void init() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Sends this object's name to the activity so the Java side can target this component's
        // callback methods.
        jo.Call("setGameObjectName",gameObject.name);
        jo.Call("init");
    }

    public void login(System.Action<ActionResult> callback) {
        loading_callback=callback;
        jo.Call("login");
    }

    /// <summary>
    /// Builds the five strings passed to pay: the price, an order tag, a new GUID, the description
    /// and the callback URL.
    /// </summary>
    public void purchase(int _index) {
        purchase_id = _index;
        string[] _cost_Message = new string[5];
        _cost_Message[0] = prices[purchase_id];
        string[] _splites = Define.purchasing_id.Split(new char[]{'|'});
        int s = _splites.Length-1;
        // The tag is user|role|index+1|last segment of purchasing_id. For example, index 2 with
        // purchasing_id "a|b" gives "user|role|3|b". If purchasing_id has no '|', the whole string
        // is used.
        _cost_Message[1] = GameSetting.Instance.UserId+"|"+GameSetting.Instance.roleData.RoleId+ "|" +(purchase_id + 1)+"|"+_splites[s];
        _cost_Message[2] = System.Guid.NewGuid().ToString();
        _cost_Message[3] = des[purchase_id];
        _cost_Message[4] = Game_Data.zaldevex_callback_url;

        jo.Call("pay",_cost_Message);
    }

    #region android回调
    void InitCallBackEvent(string msg) {
        if (msg.Equals("0")) {
            Debug.Log("initOK");
        }else {
            Debug.Log("initfail");
        }
    }

    void LoginCallBackEvent(string msg) {
        // msg is "session,uid,type". A "0","0" session and uid pair, or a callback while the
        // "main" level is loaded, returns the UI to login before type is read.
        string[] _data = msg.Split(new char[]{','});
        string _session = _data[0];
        string _uid=_data[1];
        string _type=_data[2];
        if (_session == "0" && _uid == "0") {
            Define.UI_Root_mngr.backto_login();
            return;
        }

        if (Application.loadedLevelName == "main") {
            Define.UI_Root_mngr.backto_login();
            return;
        }

        // Only type "0" logs in. It stores uid and session, points NetWriter at the passport URL,
        // sends request 10017 with the callback saved by login and starts the timeout timer.
        if (_type.Equals("0")) {
                Debug.Log("loginOK");

                Debug.Log(_uid + ":" + _type);
                GameSetting.Instance.RetailID = "0084";
                GameSetting.Instance.FB_UID = _uid;
                GameSetting.Instance.FB_Session = _session;

                NetWriter.SetUrl(GameSetting.PassportUrl, ResponseContentType.Json, true);
                Net.Instance.Send(10017, loading_callback, null, true);
                Define.has_call_back = false;
                TimeOutManager.getInstance().start_timer();
        }else {
            Debug.Log("loginfail");

        }
    }
    public Zaldevex_Purchase.PurchaseCallBack purchase_call_back;

    public PurchaseFailCallBack purchase_fails_call_back;
    void purchaseSuccessfulEvent(string status) {
        Debug.Log("purchaseSuccessfulEvent");
        ready_to_callback();
    }
    void purchaseFailedEvent(string status) {
        // Status "2" returns early and does not run the failure delegate.
        if (status == "2")
            return;
        Debug.Log("purchaseFailedEvent");
        if (purchase_fails_call_back != null)
            purchase_fails_call_back();
    }
    
    //专用回调
    void purchaseSuccessfulEvent4399(string status) {
        Debug.Log("purchaseSuccessfulEvent4399");
        // The fourth '|' field holds index+1, as written by purchase. Success needs the first
        // field to equal prices at that index; for example, "30|u|r|2" matches prices[1].
        string[] _arr_data = status.Split(new char[] { '|' });
        string price = _arr_data[0];
        int pid = int.Parse(_arr_data[3]) - 1;
        if (price.Equals(prices[pid])) {
            ready_to_callback();
        }else {
            if (purchase_fails_call_back != null)
                purchase_fails_call_back();
        }
    }
    
    #endregion

    /// <summary>
    /// Success goes through UI_Root_mngr, which receives the delegate. With no purchase_call_back
    /// assigned, nothing happens.
    /// </summary>
    void ready_to_callback() {
        if (purchase_call_back != null) {
            Define.UI_Root_mngr.zaldevex_callback = purchase_call_back;
            Define.UI_Root_mngr.ready_to_callback();
        }
    }

    public void outInGame(UserInfo userinfo) {
        string _data = JsonConvert.SerializeObject(userinfo);
        jo.Call("outInGame", _data);
    }

    public void onBackPressed() {
        jo.Call("onBackPressed");
    }

    public Zaldevex_Purchase.PurchaseFailCallBack quit_game_callback;
    int id;
    public void onQuitGame(string msg) {
        if (quit_game_callback != null)
            quit_game_callback();
    }
    #region //专用回调代码
    /// <summary>
    /// Takes "sid,uid" with no type field and no level check. Login succeeds when neither value is
    /// "0".
    /// </summary>
    void LoginCallBackEventDH(string msg) {
		string[] _data = msg.Split(new char[]{','});
		string _sid = _data[0];
		string _uid=_data[1];		
		if (!_sid .Equals("0") && !_uid.Equals("0")) {
			Debug.Log("loginOK");			
			Debug.Log(_sid+":"+_uid);
			GameSetting.Instance.RetailID = "0085";
			GameSetting.Instance.FB_UID = _uid;
			GameSetting.Instance.FB_Session = _sid;
			
			NetWriter.SetUrl(GameSetting.PassportUrl, ResponseContentType.Json, true);
			Net.Instance.Send(10017, loading_callback, null, true);
			Define.has_call_back = false;
			TimeOutManager.getInstance().start_timer();
		}else {
			Debug.Log("loginfail");
			
		}
	}
	
	void purchaseSuccessfulEventRaltaFen(string status) {
        Debug.Log("purchaseSuccessfulEventRaltaFen");
        ready_to_callback();
     }
     void purchaseFailedEventRaltaFen(string status) {
	       Debug.Log("purchaseFailedEventRaltaFen");
	       if (purchase_fails_call_back != null)
	           purchase_fails_call_back();
     }
    #endregion
}

/// <summary>
/// These property names become the JSON keys that outInGame sends, so renaming one changes the
/// payload.
/// </summary>
public class UserInfo {
    public string roleCTime {get;set;}
    public int playerId {get;set;}
    public string serverName {get;set;}
    public int playerLevel {get;set;}
    public int serverId {get;set;}
    public string playerName {get;set;}
    public int experience {get;set;}
    public int coin {get;set;}
    public int sceneValue {get;set;}
}
