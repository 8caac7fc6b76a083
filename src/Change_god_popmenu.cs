/*
 * Confirms or cancels swapping the god in one slot. init stores the slot index and the new god id;
 * change sends them to the server, or in console mode goes straight to the reply handler. Both
 * paths end in close_pop_menu, which refreshes the Gods menu and then closes the pop-up when no
 * request is pending.
 */
using System;
using SysDefine;
using UnityEngine;
using UnityEngine.UI;
using Hamster.Module;
using DG.Tweening;

public class Change_god_popmenu : MonoBehaviour {

    public RectTransform bgRect;

    private int select_index;
    private int change_id;

    private bool ischanged;

    //关闭提示框
    public void close_pop_menu()
    {
        // After a swap, the UI switches to the Gods submenu and refreshes it with true; after a
        // cancel, it refreshes the current Gods menu with false.
        if(ischanged)
        {
            Gods_menu_manager find_gods =
                Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Gods_menu_manager>(Define.UI_submenu.Gods_Menu,false);
            find_gods.refresh(true);
        }
        else
        {
            Gods_menu_manager find_gods =
                Define.UI_Root_mngr.get_current_menu_manager<Gods_menu_manager>();
            find_gods.refresh(false);
        }

        // The refresh above still runs while a request is waiting, but the pop-up stays open until
        // has_call_back is true again.
        if (Define.has_call_back == false)
        {
            return;
        }

        Define.UI_Root_mngr.close_popmenu();
    }

    public void init(int _select_id,int _change_id)
    {
        select_index = _select_id;
        change_id = _change_id;
    }

    public void change()
    {
        if (Define.is_console_mode)
        {
            // Console mode skips the network and passes null, which the reply handler does not
            // read.
            apply_change_god_callback(null);
        }
        else
        {
            apply_change_god();
        }
    }

    void apply_change_god()
    {
        if (Define.has_call_back == false)
        {
            return;
        }

        int godid = change_id;

        ActionParam actionParam = new ActionParam();
        actionParam["Index"] = select_index;
        actionParam["GodId"] = godid;
        actionParam["IsClear"] = 2;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(ActionIDDefine.Cst_Action1016, apply_change_god_callback, actionParam, true);

        Define.has_call_back = false;

        TimeOutManager.getInstance().start_timer();
    }

    void apply_change_god_callback(ActionResult actionResult = null)
    {
        // ischanged is set before close_pop_menu so the Gods menu takes the changed branch.
        ischanged = true;
        Define.has_call_back = true;

        TimeOutManager.getInstance().stop_timer();

        close_pop_menu();
    }

    public void unchange()
    {
        ischanged = false;
        close_pop_menu();
    }
}
