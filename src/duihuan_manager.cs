/*
 * Redeems an exchange code typed by the player. The input is copied on each change, checked for
 * length, and sent with request 1123; the reply's VALUE decides which tip is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class duihuan_manager : MonoBehaviour {
	public InputField input_txt;
	string code_str = string.Empty;

	public void input_change() {
		this.code_str = input_txt.text;
	}

	public void apply_code() {
		// Codes must be 10 to 20 characters long. Shorter or longer codes are rejected locally,
		// even while a request is pending.
		if(code_str.Length<10 || code_str.Length>20) {
			Common.tip(Language_manager.get_value(Define.string_type.Tip, "exchange_inavialable"));
			return;
		}

		if(!Define.has_call_back)
			return;
		Define.has_call_back = false;
		ActionParam param = new ActionParam();
		param["Code"] = code_str;
		NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream);
		Net.Instance.Send(1123, duihuan_callback, param);
		TimeOutManager.getInstance().start_timer();
	}

	void duihuan_callback(ActionResult r) {
		// VALUE arrives as an integer string; any nonzero value counts as success.
		bool result = Convert.ToBoolean(int.Parse(r["VALUE"].ToString()));
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
		if(result)
			Common.tip(Language_manager.get_value(Define.string_type.Tip, "exchange_success"));
		else
			Common.tip(Language_manager.get_value(Define.string_type.Tip, "exchange_inavialable"));
	}
}
