/*
 * Shows the cumulative reward tiers from Game_Data.leiji_reward and lets the player claim the next
 * tier. init builds or reuses one row per tier and marks each one as claimed, claimable or
 * pending. btn_click sends claim request 1121 and holds the shared has_call_back lock until the
 * reply arrives. reward_callback then advances the claimed index, redraws the rows and grants the
 * tier's reward.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class leiji_manager : MonoBehaviour
{
    public RectTransform container_trans;
    private GameObject element;
    private List<activity_item_small> element_list = new List<activity_item_small>();

    /// <summary>
    /// Holds the tier number sent to the server, which is one higher than the row index. add_reward
    /// reads it back after the reply.
    /// </summary>
    private int click_index;
    public void init()
    {
        
        int count = Game_Data.leiji_reward.Count;
        // Rows are rebuilt only when there are fewer of them than tiers. All old rows are
        // destroyed, one new row is made per tier, and the content is resized to 120 per row minus
        // 4. With more rows than tiers, the extra rows stay.
        if (element_list.Count < count)
        {
            container_trans.sizeDelta = new Vector2(380, count * 120 - 4);
            foreach (activity_item_small go in element_list)
            {
                GameObject.Destroy(go.gameObject);
            }
            element_list.Clear();
            if (element == null)
            {
                element = Resources.Load("Prefabs/UI/activity_element_large") as GameObject;
            }
            for (int i = 0; i < count; i++)
            {
                GameObject element_tmp = GameObject.Instantiate(element);
                element_tmp.transform.SetParent(container_trans);
                element_list.Add(element_tmp.GetComponent<activity_item_small>());
            }
        }

        bool first_time = false;
        for (int i = 0; i < count; i++)
        {
            String info = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity, "lengjichongzhi", Game_Data.leiji_condition[i].ToString());
            bool has_reward = false;
            bool has_decorated = false;
            // Tiers up to leiji_last_reward_id count as claimed. Only the first unclaimed tier
            // whose condition is met gets decorated. Example: last id 1, conditions 1, 3, 6, 10,
            // finished count 12. Rows 0 and 1 are claimed, row 2 is decorated, and row 3 is not
            // decorated even though its condition is met.
            if (Game_Data.leiji_last_reward_id >= i)
            {
                has_reward = true;
            }
            else
            {
                if (Game_Data.leiji_condition[i] <= Game_Data.leiji_finished_count && !first_time)
                {
                    first_time = true;
                    has_decorated = true;
                }
            }
            element_list[i].init(i, info, Game_Data.leiji_reward[i], has_reward, has_decorated, btn_click);
        }
    }



    void btn_click(GameObject go)
    {
        if (!Define.has_call_back) { return; }
        // The button's parent must carry activity_item_small. Row 0 is sent as SubID 1.
        click_index = go.transform.parent.GetComponent<activity_item_small>().element_index + 1;

        Define.has_call_back = false;
        ActionParam param = new ActionParam();
        param["ID"] = 1;
        param["SubID"] = click_index;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1121, reward_callback, param, true);

        TimeOutManager.getInstance().start_timer();
    }



    /// <summary>
    /// Does not inspect the result. The claimed index must be advanced before init, so the row just
    /// claimed is redrawn as claimed.
    /// </summary>
    void reward_callback(ActionResult result)
    {
        Define.has_call_back = true;
        Game_Data.leiji_last_reward_id++;
        init();

        add_reward();
        TimeOutManager.getInstance().stop_timer();
    }




    void add_reward()
    {
        // On the listed channels the reward comes from the leiji_reward entry for the clicked
        // tier. On other channels fixed rewards apply to the first 7 tiers; a later tier grants
        // nothing, but the tip is still shown.
        if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide|| GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA|| GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN)
        {
            Game_Data.add_reward(Game_Data.leiji_reward[click_index - 1]);
        }
        else
        {
            switch (click_index - 1)
            {
                case 0:
                    Define.UI_Root_mngr.add_gold(30000);
                    break;
                case 1:
                    Game_Data.add_new_material(25, 10);
                    break;
                case 2:
                    Game_Data.add_new_item(6, 20);
                    break;
                case 3:
                    Game_Data.add_new_item(16, 5);
                    break;
                case 4:
                    Game_Data.add_new_item(19, 10);
                    break;
                case 5:
                    Game_Data.add_new_item(14, 5);
                    Game_Data.add_new_fish(44, 1);
                    break;
                case 6:
                    Game_Data.add_new_material(26, 10);
                    Game_Data.add_new_item(6, 50);
                    break;
            }
        }
        

        string tip = Language_manager.get_value(Define.string_type.Tip, "get_reward");
        Common.tip(tip);
    }
}
