/*
 * Shows the running text log of a PVP battle and settles an arena battle if the app is paused
 * mid-fight. OnEnable writes an opening line naming the player's tribe and the opponent. The
 * opponent comes from the arena target table, the clan member list or the friend list, according
 * to Define.pvp_mode. show_text appends later lines, and text_length records each appended chunk's
 * length so the oldest can be cut from the front. If the app pauses during an arena fight while
 * the enemy core value is above 0, force_failure chooses a result, sends it with command 1058 and
 * returns to the PVE operations submenu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PVP_info_manager : MonoBehaviour {
    private const int CMD_ARENA_BATTLE_RESULT = 1058;

    public Text show_info;

    /// <summary>
    /// Lengths of the text chunks in the order they were added. Trimming from the front only stays
    /// aligned if show_info.text is changed nowhere but OnEnable and show_text.
    /// </summary>
    private Queue<int> text_length = new Queue<int>();
    void OnEnable()
    {
        text_length.Clear();
        switch (Define.pvp_mode)
        {
            
            case Define.PVP_Mode.Arena:
                {
                    List<string> st = new List<string>();
                    st.Add("<color=#260303>" + Game_Data.tribe.name + "</color>");
                    st.Add("<color=#570000>" + Game_Data.pvp_target_Data[Game_Data.pvp_target_id].RoleName+"</color>");
                    show_info.text = Language_manager.get_value_with_inserted_parameter(Define.string_type.Ui, "pvp_info_0", st);
                    text_length.Enqueue(show_info.text.Length);
                }
                break;
            case Define.PVP_Mode.Clan:
                {
                    List<string> st = new List<string>();
                    st.Add("<color=#260303>" + Game_Data.tribe.name + "</color>");
                    st.Add("<color=#570000>" + Game_Data.my_clan.member_list[Game_Data.pvp_target_id].name + "</color>");
                    show_info.text = Language_manager.get_value_with_inserted_parameter(Define.string_type.Ui, "pvp_info_0", st);
                    text_length.Enqueue(show_info.text.Length);
                }

                break;
            case Define.PVP_Mode.Friend:
                {
                    List<string> st = new List<string>();
                    st.Add("<color=#260303>" + Game_Data.tribe.name + "</color>");
                    st.Add("<color=#570000>" + Game_Data.friends_list[Game_Data.pvp_friend_target_id].RoleName + "</color>");
                    show_info.text = Language_manager.get_value_with_inserted_parameter(Define.string_type.Ui, "pvp_info_0", st);
                    text_length.Enqueue(show_info.text.Length);
                }
                break;
        }
    }

    /// <summary>
    /// Once the queue holds more than 20 chunks, the oldest is cut before appending, so the log
    /// holds at most 21 chunks. At 21 chunks, one is dequeued (20 left) and the new one is enqueued
    /// (21 again).
    /// </summary>
    public void show_text(string info_str)
    {
        if (text_length.Count > 20)
        {
            int oldest_length = text_length.Dequeue();
            show_info.text = show_info.text.Substring(oldest_length);
        }
        show_info.text += info_str;
        text_length.Enqueue(info_str.Length);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) force_failure();
    }
    void force_failure() {
        if (Define.pvp_mode == Define.PVP_Mode.Arena) {
            Time.timeScale = 1.0f;
            int mine_core = Singleton<FightManager>.GetInstance().mineGroup.core_creature;
            int mine_core_roop = Game_Data.the_arena_hero_index.Count;

            int enemy_core = Singleton<FightManager>.GetInstance().enemyGroup.core_creature;
            int enemy_core_roop = Game_Data.pvp_army_data.herodata.Count;
            if (enemy_core > 0) {
                int mine_score = 0;
                foreach (int hero_index in Game_Data.the_arena_hero_index) {
                    mine_score += Common.get_attack_count(Game_Data.heroes[hero_index], (int)Define.attack_type.der_norm);
                }
                int enemy_score = 0;
                foreach (Model.DataModel.HeroData hd in Game_Data.pvp_army_data.herodata) {
                    enemy_score += Common.get_attack_count(hd);
                }

                // Each side's score is weighted by the square of its surviving core over team
                // size, multiplying before the integer divisions. For example, score 1000 with
                // core 2 of 4 gives 1000*2*2/4/4 = 250.
                int mine_att = mine_score * mine_core * mine_core / mine_core_roop / mine_core_roop;
                int enemy_att = enemy_score * enemy_core * enemy_core / enemy_core_roop / enemy_core_roop;
                Debug.Log(mine_att + " " + enemy_att);
                int total = mine_att + enemy_att;
                // The baseline is 30% of the combined weight, and a side under it decides the
                // result outright. Example: 250 against 750 gives a total of 1000 and a baseline
                // of 300, so the scissor value is sent. Otherwise the pickle() value is chosen
                // when a random number in [0, total) is at most mine_att.
                int baseline = total * 3 / 10;
                if (mine_att < baseline) {
                    send_failure((int)Define.gesture.scissor);
                } else if (enemy_att < baseline) {
                    send_failure(Debug_and_Test.pickle());
                } else {
                    if (Random.Range(0, total) > mine_att) {
                        send_failure((int)Define.gesture.scissor);
                    } else {
                        send_failure(Debug_and_Test.pickle());
                    }
                }

                Define.UI_Root_mngr.switch_to_pve();
                Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Op_Menu, true, true);
            }
        }
    }
    /// <summary>
    /// Stores the value on the matching arena target before reporting it. The blank callback only
    /// clears the pending flag and stops the timer.
    /// </summary>
    void send_failure(int value) {

        foreach (Pvp_target_Data p in Game_Data.pvp_target_Data.Values)
        {
            if(p.ID==Game_Data.pvp_target_id){
              p.WinDetailInfo=value;
            }
        }
        
        ActionParam param = new ActionParam();

        param["win"] = value;
        param["ID"] = Game_Data.pvp_target_id;

        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(CMD_ARENA_BATTLE_RESULT, blank, param, true);

        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    void blank(ActionResult r) { Define.has_call_back = true; TimeOutManager.getInstance().stop_timer(); }

}
