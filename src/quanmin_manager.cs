/*
 * Runs a reward track with one button per step of btn_list, each unlocked when
 * Game_Data.fuli_finished_count reaches the step's threshold in condition. init shows a claimed
 * marker for every step up to fuli_last_reward_id, and at most one active button, for the next
 * step. A click sends claim request 1121 with ID 3 and holds the shared has_call_back lock. The
 * reply advances the claimed index, redraws the track and grants a fixed reward that depends on
 * the channel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class quanmin_manager : Icon_container
{
    public List<GameObject> btn_list;
    public List<GameObject> get_list;
    public UnityEngine.UI.Text count_txt;

    private int click_index;
    /// <summary>
    /// Default thresholds, one per step. On the channels listed in init they are replaced by a
    /// 16-entry table.
    /// </summary>
    private int[] condition = new int[17] { 10, 30, 50, 100, 200, 300, 400, 550, 600, 700, 800, 900, 1000, 1100, 1200, 1250, 1300 };

    public void init()
    {
        switch (GameSetting.CHANNEL_TYPE)
        {
            case Define.Channel_Type.kWide:
            case Define.Channel_Type.kWideA:
            case Define.Channel_Type.kHeroCN:
            case Define.Channel_Type.kHeroEN:
            case Define.Channel_Type.kRALTAFEN:
                // The replacement differs from step 5 onward; for example, step 5 needs 250 here
                // instead of 300.
                condition = new int[16] { 10, 30, 50, 100, 200, 250, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 };
                break;
        }
        count_txt.text = Game_Data.fuli_finished_count.ToString();
        for (int i = 0; i < btn_list.Count; i++)
        {
            // Assigning onClick replaces any earlier handler, so calling init again does not stack
            // handlers on a button.
            MyButton.Get(btn_list[i]).onClick = btn_click;
            Common.setButtonEventListener(btn_list[i]);
            if (Game_Data.fuli_last_reward_id >= i)
            {
                btn_list[i].SetActive(false);
                get_list[i].SetActive(true);
            }
            else
            {
                btn_list[i].SetActive(false);
                get_list[i].SetActive(false);
            }
        }

        // Only the step right after the last claimed one can become active. Example: last id 2,
        // count 120, so step 3 needs 100 ≤ 120 and its button is shown. Later steps stay hidden
        // even when their thresholds are met.
        int can_be_got = Game_Data.fuli_last_reward_id + 1;
        if (can_be_got < btn_list.Count)
        {
            if (condition[can_be_got] <= Game_Data.fuli_finished_count)
            {
                btn_list[can_be_got].SetActive(true);
            }
        }
    }



    void btn_click(GameObject go)
    {
        if (!Define.has_call_back) { return; }
        for (int i = 0; i < btn_list.Count; i++)
        {
            if (go == btn_list[i])
            {
                click_index = i;
                break;
            }
        }

        Define.has_call_back = false;
        ActionParam param = new ActionParam();
        param["ID"] = 3;
        // Steps are numbered from 1 on the server side, so button 0 is sent as SubID 1.
        param["SubID"] = click_index + 1;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1121, reward_callback, param, true);

        TimeOutManager.getInstance().start_timer();
    }



    /// <summary>
    /// The claimed index is advanced before init, so the redraw hides the button that was just
    /// claimed. The reward then uses click_index, which init does not change.
    /// </summary>
    void reward_callback(ActionResult result)
    {
        Define.has_call_back = true;
        Game_Data.fuli_last_reward_id++;
        init();

        add_reward();

        TimeOutManager.getInstance().stop_timer();
    }



    void add_reward()
    {
        // Each channel group has its own reward table. A click_index without a case grants
        // nothing, but the tip is still shown.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE== Define.Channel_Type.kRALTAFEN)
        {
            switch (click_index)
            {
                case 0:
                    Define.UI_Root_mngr.add_gold(20000);
                    break;
                case 1:
                    Define.UI_Root_mngr.add_gold(50000);
                    break;
                case 2:
                    Game_Data.add_new_fish(46, 1);
                    break;
                case 3:
                    Define.UI_Root_mngr.add_diamond(200);
                    break;
                case 4:
                    Game_Data.add_new_item(16, 3);
                    break;
                case 5:
                    Game_Data.add_new_item(14, 3);
                    break;
                case 6:
                    Game_Data.add_new_fish(44, 1);
                    break;
                case 7:
                    Game_Data.add_new_item(6, 10);
                    break;
                case 8:
                    Define.UI_Root_mngr.add_diamond(300);
                    break;
                case 9:
                    Define.UI_Root_mngr.add_diamond(350);
                    break;
                case 10:
                    Define.UI_Root_mngr.add_diamond(400);
                    break;
                case 11:
                    Define.UI_Root_mngr.add_diamond(450);
                    break;
                case 12:
                    Define.UI_Root_mngr.add_diamond(500);
                    break;
                case 13:
                    Define.UI_Root_mngr.add_diamond(550);
                    break;
                case 14:
                    Define.UI_Root_mngr.add_diamond(600);
                    break;
                case 15:
                    Define.UI_Root_mngr.add_diamond(888);
                    break;
            }
        }
        else
        {
            switch (click_index)
            {
                case 0:
                    Define.UI_Root_mngr.add_gold(20000);
                    break;
                case 1:
                    Define.UI_Root_mngr.add_gold(80000);
                    break;
                case 2:
                    Game_Data.add_new_fish(46, 1);
                    break;
                case 3:
                    Game_Data.add_new_material(25, 15);
                    break;
                case 4:
                    Game_Data.add_new_item(16, 5);
                    break;
                case 5:
                    Game_Data.add_new_item(14, 5);
                    break;
                case 6:
                    Game_Data.add_new_item(6, 20);
                    break;
                case 7:
                    Define.UI_Root_mngr.add_diamond(500);
                    break;
                case 8:
                    Define.UI_Root_mngr.add_diamond(750);
                    break;
                case 9:
                    Define.UI_Root_mngr.add_diamond(1000);
                    break;
                case 10:
                    Define.UI_Root_mngr.add_diamond(1280);
                    break;
                case 11:
                    Define.UI_Root_mngr.add_diamond(1280);
                    break;
                case 12:
                    Define.UI_Root_mngr.add_diamond(1280);
                    break;
                case 13:
                    Define.UI_Root_mngr.add_diamond(1280);
                    break;
                case 14:
                    Define.UI_Root_mngr.add_diamond(1280);
                    break;
                case 15:
                    Define.UI_Root_mngr.add_diamond(1280);
                    break;
                case 16:
                    Define.UI_Root_mngr.add_diamond(1280);
                    break;
            }
        }

        Common.tip(Language_manager.get_value(Define.string_type.Tip, "get_reward"));
    }
}
