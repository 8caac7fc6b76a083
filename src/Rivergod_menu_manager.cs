/*
 * Runs the river god task screen: three task rows, each trading listed warehouse materials for a
 * fish, and one daily bonus button that is uncovered only once all three rows are claimed. init
 * reads Game_Data.river_data entries 1 to 3 and the Base_Data tables to fill the rows and the
 * bonus area. It runs on every enable and again after each row claim. Claims go to the server one
 * at a time under the shared Define.has_call_back lock and TimeOutManager's timer, and the
 * callbacks update warehouse stock and river_data locally. After the bonus is taken, Update shows
 * a countdown to freashDateTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Rivergod_menu_manager : MonoBehaviour {

    /// <summary>
    /// Overlay on the daily bonus button. It is shown while not all rows are claimed, and again
    /// after the bonus is taken until reward_anim_end hides it.
    /// </summary>
    public GameObject btn_mask;
    public UGUISpriteAnimation anim1;
    public UGUISpriteAnimation anim2;
    public Text TimeText;
    public GameObject BtnObj; //按钮对象
    public GameObject okObj;//完成对象
    /// <summary>
    /// init reads exactly three rows; row i maps to river_data key i + 1.
    /// </summary>
    public List<rivergod_item> item_list = new List<rivergod_item>();
    /// <summary>
    /// These three lists are indexed by each entry's position in the daily reward string, so each
    /// needs at least as many slots as that string has entries.
    /// </summary>
    public List<Image> reward_img_list = new List<Image>();
    public List<Text> reward_text_list = new List<Text>();
    public List<Info_value> reward_info_list = new List<Info_value>();
    /// <summary>
    /// Indexed by fish id minus one, because fish ids start at 1.
    /// </summary>
    public List<Sprite> fish_qul_list = new List<Sprite>();
    /// <summary>
    /// DateTime.Today plus 30 hours is 06:00 on the day after this component is created. It is set
    /// once and never recomputed.
    /// </summary>
    private DateTime freashDateTime = DateTime.Today.AddHours(30);
    /// <summary>
    /// Holds the value from the last row read in init, river_data[3]. The bonus callback reuses it
    /// to look up what was granted.
    /// </summary>
    private int day_reward_id;
    private int select_task_id;
    private bool is_day_rewarded = true;
    /// <summary>
    /// While set, Update redraws the countdown every frame.
    /// </summary>
    private bool timer_state;
    /// <summary>
    /// Counts claimed rows; the third claim uncovers the bonus button.
    /// </summary>
    private int all_task_rewarded_count;
    public void Awake()
    {
        anim1.gameObject.SetActive(false);
        anim2.gameObject.SetActive(false);
        // Only anim1's end is handled; it hides both animations and every bonus control.
        anim1.OnEnd += reward_anim_end;
        okObj.SetActive(false);
    }

    private void play_reward_anim()
    {
        anim1.gameObject.SetActive(true);
        anim2.gameObject.SetActive(true);
        anim2.Play();
        anim1.Play();
    }
    private void reward_anim_end()
    {
        anim1.gameObject.SetActive(false);
        anim2.gameObject.SetActive(false);
        btn_mask.SetActive(false);
        BtnObj.SetActive(false);
        okObj.SetActive(false);
    }

    /// <summary>
    /// Rebuilds from Game_Data each time the screen is shown.
    /// </summary>
    private void OnEnable()
    {
        init();
    }
    private void init()
    {
        bool is_all_reward_button = true;
        bool is_item_mask = true;
        // Reset because init runs again after every claim; without it the count would grow past
        // three.
        all_task_rewarded_count = 0;
        for (int i = 0; i < 3; i++)   //初始化3列
        {
            rivergod_item item = item_list[i];
            RiverGodInfo info = Game_Data.river_data[i + 1];
            // Overwritten on every pass, so after the loop both fields hold river_data[3]'s
            // values.
            day_reward_id = info.complete_reward_id;  //重置id
            is_day_rewarded = info.IsRewardToday;
            // Stays true only if all three rows are claimed.
            is_all_reward_button &= info.isRewwarded;
            if (info.isRewwarded) all_task_rewarded_count++;

            RiverGodTask_Data data = Base_Data.get_riverdata_by_id(info.task_table_id, info.table_task_id);

            // TaskItem holds 'id_count' pairs joined by '|', and pair j fills slot j of the row.
            // For example, '4_5|7_2' fills slots 0 and 1. class_index 2 tags each slot with its
            // material id.
            string[] item_str = data.TaskItem.Split('|');//材料对应熔炉信息   //材料ID 数量
            bool isReady = true;
            for (int j = 0; j < item_str.Length; j++)
            {
                string[] materPair = item_str[j].Split('_');

                int meterID = int.Parse(materPair[0]);
                int meterCount = int.Parse(materPair[1]);
                item.item_img_list[j].sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, Base_Data.material[meterID].icon_index);
                item.count_text_list[j].text = "x" + meterCount;
                item.info_list[j].class_index = 2;
                item.info_list[j].type_index = meterID;
                // With enough stock, the text shows the need over itself: needing 5 with 8 in
                // stock reads 5/5. With short stock, the stock count shows in red, such as 3/5,
                // and the row is marked not ready.
                if (meterCount <= Game_Data.warehouse_stock.materials[meterID])
                {
                    isReady &= is_item_mask;
                    item.count_text_list[j].text = meterCount + "/" + meterCount;
                }
                else
                {
                    isReady = false;
                    item.count_text_list[j].text = "<color=" + Define.UI_color_str_red + ">" + Game_Data.warehouse_stock.materials[meterID] + "</color>/" + meterCount;
                }

            }

            // TaskReward is a single 'fishID_count' pair, shown in slot 2 after the material
            // slots.
            string[] reward_str = data.TaskReward.Split('_');
            int fishID = int.Parse(reward_str[0]);
            int fishCount = int.Parse(reward_str[1]);
            item.item_img_list[2].sprite = fish_qul_list[fishID - 1];
            item.count_text_list[2].text = "x" + fishCount;

            // A claimed row shows its done marker. An unclaimed row keeps its button and is
            // covered by the shortage mask when any material is short.
            if (info.isRewwarded) //已经领奖
            {
                item.okObj.SetActive(true); //领奖完成
                item.Btn.SetActive(false);//不显示领奖遮罩
                item.mask.SetActive(false);//不显示缺料遮罩
            }
            else
            {
                item.okObj.SetActive(false);
                item.Btn.SetActive(true);
                if (!isReady)
                {
                    item.mask.SetActive(true);//显示缺料遮罩
                }
                else
                {
                    item.mask.SetActive(false);//不显示缺料遮罩
                }

            }


        }
        //每日奖励
        RiverGodFinishedReward_Data dayRewardData = Base_Data.rivergod_reward_data[day_reward_id];
        // Reward holds 'fishID_count' pairs joined by '|', and entry i fills reward slot i.
        // class_index 5 tags the slot with the fish id, as material slots use 2.
        string[] date_reward_str = dayRewardData.Reward.Split('|');
        for (int i = 0; i < date_reward_str.Length; i++)   //初始化每日奖励
        {
            string[] rewardPair = date_reward_str[i].Split('_');

            int fishID = int.Parse(rewardPair[0]);
            int fishCount = int.Parse(rewardPair[1]);
            reward_img_list[i].sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, Base_Data.fish[fishID].icon_index);
            reward_text_list[i].text = "x" + fishCount;
            reward_info_list[i].class_index = 5;
            reward_info_list[i].type_index = fishID;
        }

        // Before the bonus is taken, the button shows, masked unless all rows are claimed. Once it
        // is taken, the button hides and the countdown starts.
        if (!is_day_rewarded) //未达到完成状态
        {
            if (is_all_reward_button)
            {
                btn_mask.SetActive(false);
                BtnObj.SetActive(true);
                okObj.SetActive(false);
            }
            else
            {
                btn_mask.SetActive(true);
                BtnObj.SetActive(true);
                okObj.SetActive(false);
            }

            TimeText.gameObject.SetActive(false);
            timer_state = false;
        }
        else //达到完成状态
        {
            btn_mask.SetActive(false);
            BtnObj.SetActive(false);
            okObj.SetActive(false);
            TimeText.gameObject.SetActive(true);
            timer_state = true;
        }
    }
    /// <summary>
    /// index is the row position 0 to 2. Adding 1 gives the river_data key, which is also sent as
    /// the 'No' parameter.
    /// </summary>
    public void item_btn_click(int index)
    {
        if (!Define.has_call_back)
        {
            return;
        }
        select_task_id = index + 1;
        apply_task_finsheded();
    }

    /// <summary>
    /// Define.has_call_back is a shared flag that allows one request at a time across all screens;
    /// item_btn_click drops clicks made while a request is pending.
    /// </summary>
    void apply_task_finsheded() //领取上列任务奖励申请
    {
        ActionParam parameter = new ActionParam();
        parameter["No"] = select_task_id;

        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
        Net.Instance.Send(Net.NetType.kGetRiverGodTaskReward, GetRiverGodTaskRewardCallback, parameter);
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    void GetRiverGodTaskRewardCallback(ActionResult actionResult)
    {
        // MSG carries the granted reward as 'fishID_count', parsed below.
        string rewardstr = actionResult["MSG"].ToString();
        //一列任务进度完成 后续操作
        rivergod_item item = item_list[select_task_id - 1];
        // The row is masked at once; the init call at the end resets the mask from the updated
        // state.
        item.mask.SetActive(true);
        RiverGodInfo info = Game_Data.river_data[select_task_id];
        RiverGodTask_Data data = Base_Data.get_riverdata_by_id(info.task_table_id, info.table_task_id);
        //刷新材料计算数量
        string[] item_str = data.TaskItem.Split('|');//材料对应熔炉信息   //材料ID 数量
        // Stock drops locally by the amounts the row listed, so '4_5' removes 5 of material 4.
        for (int j = 0; j < item_str.Length; j++)
        {
            string[] materPair = item_str[j].Split('_');

            int meterID = int.Parse(materPair[0]);
            int meterCount = int.Parse(materPair[1]);
            Game_Data.warehouse_stock.materials[meterID] -= meterCount;
        }
        string[] rewardPairStr = rewardstr.Split('_');
        int reward_fishID = int.Parse(rewardPairStr[0]);
        int reward_fishCount = int.Parse(rewardPairStr[1]);
        Game_Data.warehouse_stock.fishes[reward_fishID] += reward_fishCount;


        //下一阶段奖励图片
        item.item_img_list[2].sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, Base_Data.fish[reward_fishID].icon_index);

        string str = Language_manager.get_value(Define.string_type.Tip,"get") + Language_manager.get_value(Define.string_type.Ui, "name_" + Base_Data.fish[reward_fishID].name_key) + "x " + reward_fishCount;
        Common.tip(str);
        //更新info
        info.isRewwarded = true;
        all_task_rewarded_count++;
        if (all_task_rewarded_count >= 3)
        {
            btn_mask.SetActive(false);
        }


        // Each claim adds one to both the daily and the permanent river god task progress.
        Game_Data.save_daliytask(Define.DaliyTaskType.kRiverGod, 1);
        Game_Data.save_foevertask(Define.ForEverTaskType.kRiverGod, 1);

        item.play_anim();

        // Re-renders all rows and the bonus area from the updated data, and only then releases the
        // shared lock.
        init();
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
    }
    //领取每日奖励
    public void reward_onClick()  //领取每日奖励
    {

        apply_reward();
    }
    /// <summary>
    /// Sends no parameters. The callback ignores the response and grants the fish listed under
    /// day_reward_id.
    /// </summary>
    void apply_reward()
    {
        if (!Define.has_call_back)
        {
            return;
        }


        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream);
        Net.Instance.Send(Net.NetType.kGetRiverGodTaskExtReward, GetRiverGodTaskExtRewardCallback);
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    void GetRiverGodTaskExtRewardCallback(ActionResult actionResult)
    {
        // Releases the lock before granting, so other screens can send again right away.
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        RiverGodFinishedReward_Data dayRewardData = Base_Data.rivergod_reward_data[day_reward_id];
        string[] rewardpairList = dayRewardData.Reward.Split('|');
        // The tip is the 'get' text followed by each fish name and 'x count', appended with no
        // separator between entries.
        string outMsg = Language_manager.get_value(Define.string_type.Tip,"get");
        for (int i = 0; i < rewardpairList.Length; i++)
        {
            string[] rewardPair = rewardpairList[i].Split('_');

            int fishID = int.Parse(rewardPair[0]);
            int fishCount = int.Parse(rewardPair[1]);
            Game_Data.warehouse_stock.fishes[fishID] += fishCount;
            outMsg += Language_manager.get_value(Define.string_type.Ui, "name_" + Base_Data.fish[fishID].name_key) + "x " + fishCount;
        }
        Common.tip(outMsg);
        //关闭领取对话框
        btn_mask.SetActive(true);
        is_day_rewarded = true;
        TimeText.gameObject.SetActive(true);
        timer_state = true;

        // Marks all three entries, so the next init takes the countdown branch.
        for (int i = 0; i < 3; i++)   //修改为已领取
        {
            RiverGodInfo info = Game_Data.river_data[i + 1];
            info.IsRewardToday = true;
        }

        play_reward_anim();
    }

    /// <summary>
    /// TotalHours keeps hours above 24 in the first field. For example, 29 h 5 min 3 s left prints
    /// 29:05:03.
    /// </summary>
    private void Update()
    {
        if (timer_state)   //需要更新倒计时吧
        {
            TimeSpan time_left = freashDateTime - DateTime.Now;
            if (time_left <= TimeSpan.Zero)
            {
                TimeText.gameObject.SetActive(false);
                return;
            }
            // When time runs out the text is hidden, but timer_state stays set, so it is hidden
            // again each frame.
            string time = string.Format("{0:00}:{1:00}:{2:00}", (int)time_left.TotalHours, time_left.Minutes, time_left.Seconds);
            TimeText.text = time.Substring(0, 8);
        }
    }

    /// <summary>
    /// The tip reads 'task_rewarded' once today's bonus is taken and 'task_no' before.
    /// </summary>
    public void btn_mask_click()   //点击领奖区域提示
    {

        string str = Language_manager.get_value(Define.string_type.Tip, "task_all_ok");
        if (is_day_rewarded)
        {
            str = Language_manager.get_value(Define.string_type.Tip, "task_rewarded");
        }
        else
        {
            str = Language_manager.get_value(Define.string_type.Tip, "task_no");
        }
        Common.tip(str);
    }
    /// <summary>
    /// Explains the shortage mask on a row.
    /// </summary>
    public void item_mask_click()  //点击单个熔炉的显示
    {
        Common.tip(Language_manager.get_value(Define.string_type.Tip, "task_sucai"));
    }


    /// <summary>
    /// Passes the tapped slot to the root manager, which shows its details.
    /// </summary>
    public void item_click(GameObject go)
    {
        Define.UI_Root_mngr.show_info(go);
    }

    /// <summary>
    /// Returns to the manor submenu.
    /// </summary>
    public void back()
    {
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Manor_Menu);
    }

}
