/*
 * Runs the clan donation pop-up with two ways to donate, gold or diamonds. Both send the same
 * request with type 1 or 2. Each checks local resources first and then the shared
 * Define.has_call_back gate. Each reply handler deducts the cost and adds contribution locally
 * instead of reloading clan data, then closes the pop-up.
 */
using SysDefine;
using UnityEngine;
using Hamster.Module;

public class Clan_Contribute_popmenu : MonoBehaviour {

    public void close()
    {
        Define.UI_Root_mngr.close_popmenu();
    }

    /// <summary>
    /// 捐献金币
    /// </summary>
    public void contribute_gold()
    {
        // The gold donation has a flag that allows only one donation; only Gold_CallClick clears
        // it.
        if (Game_Data.my_clan.can_contribute_gold == false)
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "clan_contribute_gold_yet"));
            return;
        }

        // The tips are shown before the gate check, so they still appear while a request is
        // pending.
        if (Game_Data.tribe.gold < 50000)
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "notenough_gold"));
            return;
        }

        if(Define.has_call_back == false) { return; }

        ActionParam actionParam = new ActionParam();

        actionParam["type"] = 1;

        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);

        Net.Instance.Send(ActionIDDefine.Cst_Action1145, Gold_CallClick, actionParam, true);
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    void Gold_CallClick(ActionResult actionResult)
    {
        // Local values only: the 50000 gold matches the check in contribute_gold.
        Game_Data.tribe.gold -= 50000;
        Define.UI_Root_mngr.refresh_date();

        // Every member whose name equals the player's name gets 10, so two members with the same
        // name would both get it.
        foreach(var clan_member in Game_Data.my_clan.member_list)
        {
            if(clan_member.name == Game_Data.tribe.name)
            {
                clan_member.contribution += 10;
            }
        }

        Game_Data.my_clan.can_contribute_gold = false;

        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();

        Define.UI_Root_mngr.close_popmenu();

        Common.tip(Language_manager.get_value(Define.string_type.Tip, "clan_success"));
    }

    /// <summary>
    /// 捐献钻石
    /// </summary>
    public void contribute_diamond()
    {
        // The diamond donation has no once-only flag, only the 20-diamond minimum.
        if (Game_Data.tribe.diamond < 20)
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "notenough_diamond"));
            return;
        }
        if (Define.has_call_back == false) { return; }

        ActionParam actionParam = new ActionParam();

        actionParam["type"] = 2;

        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);

        Net.Instance.Send(ActionIDDefine.Cst_Action1145, Diamond_CallClick, actionParam, true);
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    void Diamond_CallClick(ActionResult actionResult)
    {
        // The 20 diamonds match the check in contribute_diamond; a match by member name gets 50
        // contribution.
        Game_Data.tribe.diamond -= 20;
        Define.UI_Root_mngr.refresh_date();

        foreach (var clan_member in Game_Data.my_clan.member_list)
        {
            if (clan_member.name == Game_Data.tribe.name)
            {
                clan_member.contribution += 50;
            }
        }

        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();

        Define.UI_Root_mngr.close_popmenu();

        Common.tip(Language_manager.get_value(Define.string_type.Tip, "clan_success"));
    }
}
