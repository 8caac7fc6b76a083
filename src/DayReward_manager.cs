/*
 * Builds the daily reward list and claims rewards through the server. init sizes the container,
 * creates item elements when there are too few, and fills each one with its condition text, reward
 * and claim state from Game_Data, wiring btn_click to it. A click sends request 1164 with a
 * one-based ID. reward_callback then marks that entry rewarded, grants the reward with a tip and
 * calls init again to redraw the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DayReward_manager : MonoBehaviour
{
    public RectTransform container_trans;

    private GameObject element;
    private List<activity_item_small> element_list = new List<activity_item_small>();

    private int select_id;

    public void init()
    {
        int total = Game_Data.meiri_reward.Count;
        // Elements are rebuilt only when fewer exist than rewards; otherwise the existing ones are
        // reused and reinitialised by the loop below.
        if (element_list.Count < total)
        {
            // Each row takes 128 units and the trailing gap of 4 is dropped, so 3 rewards give a
            // height of 380.
            container_trans.sizeDelta = new Vector2(380, 128 * total - 4);
            foreach (activity_item_small info in element_list)
            {
                Destroy(info.gameObject);
            }
            element_list.Clear();
            if(element == null)
            {
                element = Resources.Load("Prefabs/UI/activity_element_small") as GameObject;
            }
            for (int i = 0; i < total; i++)
            {
                GameObject go = Instantiate(element);
                go.transform.SetParent(container_trans);
                element_list.Add(go.GetComponent<activity_item_small>());
            }
        }
        for (int i = 0; i < total; i++)
        {
            string value_text = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity,
                 "meirichongzuan", Game_Data.meiri_condition[i].ToString());

            bool got = false;
            bool can_get = false;
            DailyReward_Data data = Game_Data.DayRewardList[i];
            got = data.rewarded;
            can_get = data.canget;

            element_list[i].init(i, value_text, Game_Data.meiri_reward[i], got, can_get, btn_click);
        }
    }

    private void btn_click(GameObject go)
    {
        // Define.has_call_back blocks a second request until reward_callback sets it back to true.
        if (!Define.has_call_back)
        {
            return;
        }
        Define.has_call_back = false;
        ActionParam param = new ActionParam();
        // The clicked button's parent holds the item. Its zero-based element_index becomes the
        // one-based ID, so the callbacks subtract 1 again.
        select_id = go.transform.parent.GetComponent<activity_item_small>().element_index + 1;
        param["ID"] = select_id;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1164, reward_callback, param, true);
        TimeOutManager.getInstance().start_timer();
    }
    private void reward_callback(ActionResult result)
    {
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        // select_id still refers to the clicked entry here, because further clicks were blocked
        // until this callback ran.
        DailyReward_Data reward_data = Game_Data.DayRewardList[select_id - 1];
        reward_data.rewarded = true;
        add_reward();
        init();
    }
    private void add_reward()
    {
        Game_Data.add_reward(Game_Data.meiri_reward[select_id - 1]);
        string value_text = Language_manager.get_value(Define.string_type.Tip, "get_reward");
        Common.tip(value_text);
    }
}
