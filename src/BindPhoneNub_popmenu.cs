/*
 * Runs a pop-up that binds a phone number to the passport account in two server round trips.
 * get_checkcode checks the typed number and asks for a verification code. Once that request has
 * been answered, sure_click sends the number with the typed code. The InputField change handlers
 * copy the text into userphone and checkcode, which both requests read. Requests share the global
 * Define.has_call_back gate and the TimeOutManager timer with the other pop-ups, and each code
 * request starts a 60-second countdown that Update draws on the button while mask is shown.
 */
using SysDefine;
using UnityEngine;
using UnityEngine.UI;
using Hamster.Module;
using DG.Tweening;

public class BindPhoneNub_popmenu:MonoBehaviour {

    public InputField userphone_input;
    public InputField checkcode_input;
    public GameObject mask;
    public Text btnText;
    private string userphone = string.Empty;
    private string checkcode = string.Empty;
    /// <summary>
    /// Set to true only in BindVerificationCodeCallback, so sure_click refuses to send until a code
    /// has been requested and answered; init puts it back to false.
    /// </summary>
    private bool state;

    /// <summary>
    /// start_timer switches the Update countdown on; timer holds the seconds since the last code
    /// request was sent.
    /// </summary>
    private bool start_timer;
    private float timer;
    void Awake()
    {
        mask.SetActive(false);
    }
    public void init()
    {
        state = false;
    }

    public void user_input_change()
    {
        userphone = userphone_input.text;
    }

    public void checkcode_input_change() {
        checkcode = checkcode_input.text;
    }

    /// <summary>
    /// 获取验证码
    /// </summary>
    public void get_checkcode()
    {
        // Accepts exactly 11 digits, where the first is 1 and the second is 3 to 8: 13812345678
        // passes, while 12812345678 and a 10-digit number fail.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[1][3-8]\d{9}$");
        if (!regex.IsMatch(userphone))
        { 
            tip(Language_manager.get_value(Define.string_type.Tip,"phonenumber_illegal"));
            return;
        }

        // If another request is still pending, apply_checkcode returns without showing any tip.
        apply_checkcode();
    }

    void apply_checkcode()
    {
        // Define.has_call_back is false while any request is waiting for its reply, so a second
        // tap cannot send a duplicate request.
        if (Define.has_call_back == false)
        {
            return;
        }

        NetWriter.SetUrl(GameSetting.PassportUrl, ResponseContentType.Json, true);
        ActionParam actionParam = new ActionParam();
        actionParam["Handler"] = "BindVerificationCode";
        actionParam["PassportId"] = GameSetting.Instance.Pid;
        actionParam["Mobile"] = userphone;
        // The request goes out with an empty session ID, and the previous ID is put back right
        // after Send returns, so later requests keep the game session.
        string session_id = NetWriter.SessionID;
        NetWriter.setSessionID(string.Empty);
        Net.Instance.Send(10011, BindVerificationCodeCallback, actionParam, true);
        NetWriter.setSessionID(session_id);

        // The countdown starts when the request is sent, not when it is answered.
        start_timer = true;
        timer = 0f;
        mask.SetActive(true);

        // Closed here and reopened only in BindVerificationCodeCallback; TimeOutManager watches
        // the wait in between.
        Define.has_call_back = false;

        TimeOutManager.getInstance().start_timer();
    }

    void BindVerificationCodeCallback(ActionResult actionResult)
    {
        state = true;
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        tip(Language_manager.get_value(Define.string_type.Tip, "checkcode"));
    }


    ///<summary>
    ///发送手机号
    /// </summary>

    public void sure_click()
    {
        if (state == false)
        {
            tip(Language_manager.get_value(Define.string_type.Tip, "get_checkcode"));
            return;
        }

        // Only a minimum length is checked, so a code like 123456 passes here and is then sent as
        // an integer by apply_bindphonenum.
        if (checkcode.Length < 6)
        {
            tip(Language_manager.get_value(Define.string_type.Tip, "checkcode_illegal"));
            return;
        }

        apply_bindphonenum();
        
    }

    void apply_bindphonenum()
    {
        if (Define.has_call_back == false)
        {
            return;
        }

        NetWriter.SetUrl(GameSetting.PassportUrl, ResponseContentType.Json, true);
        ActionParam actionParam = new ActionParam();
        actionParam["Handler"] = "BindPhone";
        actionParam["Mobile"] = userphone;
        actionParam["Code"] = int.Parse(checkcode);
        actionParam["PassportId"] = GameSetting.Instance.Pid;
        string session_id = NetWriter.SessionID;
        NetWriter.setSessionID(string.Empty);
        Net.Instance.Send(10013, BindPhoneCallClick, actionParam, true);
        NetWriter.setSessionID(session_id);

        // Reopened in BindPhoneCallClick, which also closes the pop-up after a successful bind.
        Define.has_call_back = false;

        TimeOutManager.getInstance().start_timer();
    }

    void BindPhoneCallClick(ActionResult actionResult)
    {
        tip(Language_manager.get_value(Define.string_type.Tip, "bindphonenum_succ"));
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        this.close();
    }

    /// <summary>
    /// 关闭PopUi
    /// </summary>
    public void close()
    {
        Define.UI_Root_mngr.close_popmenu();
    }

    /// <summary>
    /// 提示
    /// </summary>
    private void tip(string info) {
        GameObject obj = Singleton<ResourcesManager>.GetInstance().CreatePrefab("Prefabs/UI/Tips/TextTip");
        Text_tip tip = obj.GetComponent<Text_tip>();
        tip.init(info,2.0f);
    }

    void Update()
    {
        if (start_timer == true)
        {
            timer += Time.deltaTime;
            // Shows whole seconds left, for example timer 12.7 gives 60 - 12 = 48 in front of the
            // localized suffix.
            btnText.text = (60 - (int)timer) + Language_manager.get_value(Define.string_type.Tip,"checkcode_reget");

            // Once more than 60 seconds have passed, the mask is hidden and the button text is
            // reset, so a new code can be requested.
            if (timer > 60.0f)
            {
                mask.SetActive(false);
                btnText.text = Language_manager.get_value(Define.string_type.Tip, "get_checkcode2");
                start_timer = false;
            }
        }
    }
}
