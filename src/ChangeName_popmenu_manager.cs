/*
 * Runs a rename pop-up for a Hero. init clears the field and stores the hero, input_change copies
 * the field into m_str, and sure_click checks m_str against a chain of rules before sending it to
 * the server. Only the server reply changes the hero's name locally; that reply also calls the
 * optional SureCallback, reopens the shared Define.has_call_back gate and closes the pop-up.
 */
using System;
using SysDefine;
using UnityEngine;
using UnityEngine.UI;
using Hamster.Module;

public class ChangeName_popmenu_manager : MonoBehaviour {

    public InputField input;

    private Hero m_hero;
    //著将名称输入后的字符串
    public string m_str;

    public delegate void SureCallbackDelegate();
    /// <summary>
    /// Optional hook run after a successful rename, so the caller can refresh its own view.
    /// </summary>
    public SureCallbackDelegate SureCallback;

    //关闭提示框
    public void close_pop_menu()
    {
        Define.UI_Root_mngr.close_popmenu();
    }

    public void init(Hero _hero)
    {
        input.text = string.Empty;
        m_hero = _hero;
    }

    /// <summary>
    /// Checks run in this order: empty, shorter than 2, longer than 12, filtered words, allowed
    /// characters, then same as the current name; the first failure shows its tip and stops. For
    /// example, "A" fails on length before the word filter is checked.
    /// </summary>
    public void sure_click()
    {
        if (m_str.Equals(string.Empty))
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "changename_null"));
            return;
        }

        if(m_str.Length < 2)
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "changename_less2"));
            return;
        }

        if (m_str.Length > 12)
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "changename_more"));
            return;
        }

        if (SB_Fliter.ins().check_dirty_speech(m_str))
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "dirty_speech_tip"));
            return;
        }
        if(!SB_Fliter.CheckStrMatch(m_str))
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "changename_illegal"));
            return;
        }

        if (m_str.Equals(m_hero.name))
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "changename_same"));
            return;
        }

        apply_chageName();
    }

    public void input_change()
    {
        //界面中InputField中的文本
        m_str = input.text;
    }

    void apply_chageName()
    {
        if(Define.has_call_back== false)
        {
            return;
        }

        // m_str is read when the request is sent; chage_callback reads it again to set the local
        // name.
        string name = m_str;

        int HeroId = m_hero.dictionary_index;

        ActionParam actionParam = new ActionParam();
        actionParam["HeroId"] = HeroId;
        actionParam["name"] = name;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(ActionIDDefine.Cst_Action1013, chage_callback, actionParam, true);

        // Reopened only in chage_callback.
        Define.has_call_back = false;

        TimeOutManager.getInstance().start_timer();
    }

    void chage_callback(ActionResult result)
    {
        // The local name changes only after the server has answered, never when the request is
        // sent.
        m_hero.name = m_str;
        if(SureCallback != null)
        {
            SureCallback();
        }

        Define.has_call_back = true;

        TimeOutManager.getInstance().stop_timer();

        close_pop_menu();
    }

}
