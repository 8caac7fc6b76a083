/*
 * Runs the main operations menu. Awake wires the button listeners and shows the branch objects for
 * the current distribution channel. Each time the menu is enabled it refreshes army power, the
 * head icon and tribe progress, and every frame it refreshes the red-dot hints. Most handlers
 * share one pattern: return while Define.has_call_back is false, otherwise set it false, start the
 * TimeOutManager timer and send a numbered command through Net.Instance. The callback then sets
 * the flag back to true, stops the timer and opens a submenu or popup. Shop and sign-in data are
 * fetched on the first open and later opens reuse the Define cache flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Protocol;
using Model.DataModel;
using DG.Tweening;
using BestHTTP;
using System.Xml.Serialization;

public class Op_menu_manager : MonoBehaviour
{
    /// <summary>
    /// Command ids passed to Net.Instance.Send; each is paired with the callback that handles its
    /// response further down.
    /// </summary>
    private const int CMD_TRIBE_VIEW = 1031;
    private const int CMD_SIGN_IN_VIEW = 1033;
    private const int CMD_DIAMONED_SHOP_VIEW = 1034;
    private const int CMD_SHOP_VIEW = 1037;
    private const int CMD_GET_MAIL_DISPLAY = 1051;
    private const int CMD_ACTIVITY_INFO_VIEW = 1120;
    private const int CMD_LUCKY_DRAW_DISPLAY = 1129;
    private const int CMD_GET_CLAN_INFO = 1131;
    private const int CMD_GET_CLAN_SEARCH_INFO = 1133;
    private const int CMD_GET_CLAN_MAIN_INFO = 1143;
    private const int CMD_GET_WIDE_ONE_BILL_PRODUCT = 1163;

    public Image headIcon;

    public Text nameText;

    public Image tribExp;
    public Text tribinfo;
    public Text tribLv;

    public GameObject clan_btn;
    
    public GameObject sign_in_tip;
    public GameObject mail_tip;
    public GameObject store_tip;
    public GameObject friend_tip;
    public GameObject task_tip;
    public GameObject activity_tip;
    public GameObject clan_tip;
    public GameObject lucky_tip;

    public Text power_txt;
    
    /// <summary>
    /// Awake hides all of these, then shows indices 0 and 1 for the Korean channels or index 2 for
    /// the wide and hero channels, so the list needs at least three entries for those channels.
    /// </summary>
    public List<GameObject> branch_obj;
    /// <summary>
    /// Each entry gets the common event listener in Awake; the list may be empty.
    /// </summary>
    public List<GameObject> btn_list=new List<GameObject>();
    void Awake()
    {
        MyButton.Get(headIcon.gameObject).onClick=headicon_click;
        Common.setButtonEventListener(headIcon.gameObject);

        for (int i = 0; i < btn_list.Count; i++)
        {
            Common.set_event_listener(btn_list[i]);
        }
        // Clan button visibility is decided once, when the object wakes.
        clan_btn.SetActive(Define.is_clan_avaliable);
        
       // Hiding every branch first means a channel not named in the switch ends up with none of
       // them shown.
       foreach(GameObject branch in this.branch_obj){
            branch.SetActive(false);
           }
       switch (GameSetting.CHANNEL_TYPE) {
        case Define.Channel_Type.kKoreaOneStore:
        case Define.Channel_Type.kKoreaGoogle:
            this.branch_obj[0].SetActive(true);
            this.branch_obj[1].SetActive(true);
            break;
        case Define.Channel_Type.kWide:
        case Define.Channel_Type.kWideA:
        case Define.Channel_Type.kHeroCN:
        case Define.Channel_Type.kHeroEN:
        case Define.Channel_Type.kRALTAFEN:
        this.branch_obj[2].SetActive(true);
        break;
        }
    }

    void Start()
    {
       
        nameText.text = Game_Data.HeroName;
        if(Define.is_igworks_activity){
            this.iga_pop();
        }
        ChatManager.GetInstance().Login(GameSetting.Instance.Pid,Game_Data.tribe.name);
    }
    /// <summary>
    /// Sums the normal attack count of every hero in the army. For example, heroes scoring 120 and
    /// 80 give 200, and an empty army shows 0.
    /// </summary>
    void rest_pve_power() {
        int power=0;
        foreach (int idx in Game_Data.the_army_hero_index) {
            Hero h = Game_Data.heroes[idx];
            power += Common.get_attack_count(h, (int)Define.attack_type.der_norm);
        }
        power_txt.text = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Ui, "ui_pve_power", power.ToString());
    }
    /// <summary>
    /// Opens the head-icon submenu when the player's portrait is clicked.
    /// </summary>
    public void headicon_click(GameObject go)
    {
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.HeadIcon_menu, false, false);
    }

    public void switch_to_battle_menu()
    {
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Risk_Menu, true, false);
        TutoralManager.getInstance().Next(Define.Tutoral_Type.StartBattleTutoral);
    }

    public void exit_game()
    {
        Application.Quit();
        Application.LoadLevel("new_game");
    }

    public void switch_to_setting_menu()
    {
        var setting_menu=Define.UI_Root_mngr.open_popmenu_and_get_manager<Setting_Pop_Menu_manager>(Define.UI_popmenu.Setting_Popmenu, true, true, false);
        setting_menu.init();
    }

    public void switch_to_friend_menu()
    {
        // A false flag means an earlier request is still waiting for its callback, so the click is
        // dropped rather than queued.
        if (!Define.has_call_back)
            return;
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.friends_menu, false, false);
    }

    public void switch_to_shop_menu()
    {

        // While the shop menu state is locked, an unlock tip is shown and no request is sent.
        if (!Common.get_menu_state(Define.UI_submenu.Shop_menu))
        {
           
            string msg = "4-1" + Language_manager.get_value(Define.string_type.Tip, "unlock");
            Common.tip(msg);
            return;
        }
        if (!Define.has_call_back)
            return;
        apply_shop_info();
        
       
    }

    public void switch_to_notice_menu()
    {
        if (!Define.has_call_back)
            return;
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Notice_menu, false, false);
      

    }

    public void switch_to_task_menu()
    {
        if (!Define.has_call_back)
            return;

       Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Task_menu, false, false);
     
    }



    /// <summary>
    /// Shows the temporary-forbidden text tip, as do the other handlers that only call tip().
    /// </summary>
    public void switch_to_achievement_menu()
    {
        tip();
    }


    public void switch_to_activity_menu()
    {
       
        if (!Define.has_call_back)
            return;
        
        apply_activity();
      
    }



    public void switch_to_yueka_menu()
    {
      tip();
    }

    public void switch_to_xinxiang_menu()
    {
        if (!Define.has_call_back)
            return;

        apply_mails();
           
    }

    public void switch_to_xinyang_menu()
    {
       tip();
    }

    public void switch_to_qiandao_menu()
    {
        if (!Define.has_call_back)
            return;

        apply_sign();

    }

    public void switch_to_luckeyroll_menu()
    {

        if (!Common.get_menu_state(Define.UI_submenu.Shop_menu))
        {
            
            string msg = "4-1" + Language_manager.get_value(Define.string_type.Tip, "unlock");
            Common.tip(msg);
            return;
        }
        if (!Define.has_call_back)

            return;

        apply_lucky_info();


    }

    public void switch_to_chongzhi_menu()
    {
        if (!Define.has_call_back)
            return;

        appy_diamoninfo_2();
    }

    public void switch_to_seven_day()
    {
        if (!Define.has_call_back)
            return;

        apply_activity_fk();

    
    }


    
    /// <summary>
    /// Clans open at tribe level 8, so a level 7 tribe gets the clan_unlock tip. The level is
    /// checked after the pending-request check, so nothing is shown while another request is
    /// pending.
    /// </summary>
    public void switch_to_gonghui_menu() {
       
        if (!Define.has_call_back)
            return;

        if (Game_Data.tribe.level < 8) {
             string msg=Language_manager.get_value(Define.string_type.Tip, "clan_unlock");
             Common.tip(msg);
            return;
        }
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        Net.Instance.Send(CMD_GET_CLAN_INFO, this.GetClanCallback, null,true);
    }

    /// <summary>
    /// Branches on Game_Data.my_clan.clan_name as read after this response. An empty name sends the
    /// clan search request; any other name sends the clan main-info request. Either way the flag
    /// goes true here and straight back to false in the next sender.
    /// </summary>
    private void GetClanCallback(ActionResult actionResult)
    { 

        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();

        if (Game_Data.my_clan.clan_name == string.Empty)
        {
            search_clan();
        }
        else
        {
            enter_clan();
        }
    }

    /// <summary>
    /// Sends an empty ActionParam; the callback opens the clan main submenu once the server
    /// answers.
    /// </summary>
    void enter_clan() {
        Define.has_call_back = false;
        ActionParam param = new ActionParam();
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(CMD_GET_CLAN_MAIN_INFO, this.enter_callback, param, true);
        TimeOutManager.getInstance().start_timer();
    }

    private void enter_callback(ActionResult r)
    {
       
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Clan_Main_Menu, false, false);

    }

    void search_clan() {
        Define.has_call_back = false;
        ActionParam param = new ActionParam();
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(CMD_GET_CLAN_SEARCH_INFO, this.search_clan_callback, param, true);
        TimeOutManager.getInstance().start_timer();
    }

    private void search_clan_callback(ActionResult r) {
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Clan_Search_Menu, false, false);
    }

    /// <summary>
    /// After the first successful fetch, has_enroll_data_init stays true, so later opens go
    /// straight to the sign-in submenu without a request.
    /// </summary>
    void apply_sign()
    {
        if (!Define.has_call_back)
            return;

        if (Define.has_enroll_data_init)
        {
            Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Qiandao_menu, false, false);
        }
        else
        {
            NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
            Net.Instance.Send(CMD_SIGN_IN_VIEW, this.GetSignInfoCallback, null,true);


            Define.has_call_back = false;
            TimeOutManager.getInstance().start_timer();
        }
    }

    /// <summary>
    /// int.Parse and Convert.ToDateTime throw if the TotalSignDay or LastSignInTime fields cannot
    /// be parsed, in which case the submenu is not opened.
    /// </summary>
    private void GetSignInfoCallback(ActionResult actionResult)
    {
       
        Define.has_enroll_data_init = true;

        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        
        Game_Data.TotalSignDay =int.Parse( actionResult["TotalSignDay"].ToString());
        string dateTimeString = actionResult["LastSignInTime"].ToString();
        Game_Data.LastSignInTime = Convert.ToDateTime(dateTimeString);
        
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Qiandao_menu, false, false);
    }

    /// <summary>
    /// The first shop open needs two requests in sequence: the sundry shop view (1037), then the
    /// diamond shop view (1034). has_shop_data_init is set only when the second one answers.
    /// </summary>
    void apply_shop_info()
    {
        if (!Define.has_call_back)
            return;
        if (Define.has_shop_data_init)
        {
            var shop_menu=Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Shop_menu_manager>(Define.UI_submenu.Shop_menu, false, false);
            // While the field tutorial is unfinished, the seed container is repositioned and the
            // tutorial advances one step; the diamond-shop callback repeats this on the first
            // open.
            if (!TutoralManager.getInstance().get_tutoral_state(Define.Tutoral_Type.FieldTutoral)) {
                shop_menu.setSeedContanerPosition();
                TutoralManager.getInstance().Next(Define.Tutoral_Type.FieldTutoral);
            }
        }
        else
        {
            NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
            Net.Instance.Send(CMD_SHOP_VIEW, this.GetSundryShopCallback, null,true);
            Define.has_call_back = false;
            TimeOutManager.getInstance().start_timer();
        }
    }

    private void GetSundryShopCallback(ActionResult actionResult)
    {

        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        appy_diamoninfo();
    }

    void appy_diamoninfo()
    { 
        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        Net.Instance.Send(CMD_DIAMONED_SHOP_VIEW, this.GetDiamondShopCallback, null,true);
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    private void GetDiamondShopCallback(ActionResult actionResult)
    {
        Define.has_shop_data_init = true;
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        var shop_menu=Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Shop_menu_manager>(Define.UI_submenu.Shop_menu, false, false);
        if (!TutoralManager.getInstance().get_tutoral_state(Define.Tutoral_Type.FieldTutoral)) {
            shop_menu.setSeedContanerPosition();
            TutoralManager.getInstance().Next(Define.Tutoral_Type.FieldTutoral);
        }
    }

    /// <summary>
    /// Sends the same diamond-shop command as appy_diamoninfo but opens the recharge popup instead
    /// of the shop. It does not check the flag itself; switch_to_chongzhi_menu does.
    /// </summary>
    void appy_diamoninfo_2()
    {
        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        Net.Instance.Send(CMD_DIAMONED_SHOP_VIEW, this.GetDiamondShopCallback_2, null,true);
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    void GetDiamondShopCallback_2(ActionResult actionResult)
    {
       
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        // Define.is_zaldevex_in_app_normal selects which of the two recharge popup prefabs opens;
        // the returned manager is not used further.
        if (Define.is_zaldevex_in_app_normal) {
            var temp=Define.UI_Root_mngr.open_popmenu_and_get_manager<ChongZhi_popmenu_manager>(Define.UI_popmenu.chongzhi_popmenu, true, true, false);   
        }else {
            var temp=Define.UI_Root_mngr.open_popmenu_and_get_manager<ChongZhi_popmenu_manager>(Define.UI_popmenu.chongzhi_popmenu_2, true, true, false);
        }
    }

    /// <summary>
    /// For the wide and hero channels, the activity response triggers a second request for the
    /// one-bill product list before the popup opens. The flag and timer therefore stay pending
    /// until acitivity_callback runs.
    /// </summary>
    void apply_activity()
    {

        Define.has_call_back = false;
        ActionParam param = new ActionParam();
        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN) {
               Net.Instance.Send(CMD_ACTIVITY_INFO_VIEW, this.wide_one_bill, param,true);
            }else {
              Net.Instance.Send(CMD_ACTIVITY_INFO_VIEW, this.acitivity_callback, param, true);
            }
     
     
        TimeOutManager.getInstance().start_timer();
    }


    private void wide_one_bill(ActionResult result) {
        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        Net.Instance.Send(CMD_GET_WIDE_ONE_BILL_PRODUCT, this.acitivity_callback, null,true);
    }

    private void acitivity_callback(ActionResult result)
    {
       
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        // Popup choice covers all five wide and hero channels. The analytics event that follows is
        // sent only for kWide, kWideA and kRALTAFEN.
        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN) {
               Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu_wide, true, true, false);
            }else {
              Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu, true, true, false);
            }
        if(Define.is_igworks_activity){
            IgaworkUtil.AddInAppActivities("huo_dong");
            }
        
       if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN) {
           GameStatsManager.getInstance().Event("huo_dong");
        }
    }

    void apply_lucky_info()
    {
        if (!Define.has_call_back)
            return;

        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        
        Net.Instance.Send(CMD_LUCKY_DRAW_DISPLAY, this.luckeyinfo_callback, null,true);

        Define.has_call_back = false;
            TimeOutManager.getInstance().start_timer();
    }

    /// <summary>
    /// Reads freeCount, content and cost before clearing the flag. An empty content string clears
    /// the pending state but opens no menu.
    /// </summary>
    private void luckeyinfo_callback(ActionResult actionResult)
    {
      
                int freeCount = int.Parse(actionResult["freeCount"].ToString());
                string awardContent = actionResult["content"].ToString();
                int cost = int.Parse(actionResult["cost"].ToString());
            Define.has_call_back = true;
                TimeOutManager.getInstance().stop_timer();
            if (awardContent.Equals(string.Empty))
            {
                return;
            }
            else {
                var lucky_roll_menu = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<LuckyRoll_menu_manager>(Define.UI_submenu.luckyroll_menu, false, false);
                // The fourth argument to init is always 0 from this menu.
                lucky_roll_menu.init(freeCount, awardContent, cost, 0);
                if(Define.is_igworks_activity){
                    IgaworkUtil.AddInAppActivities("zhuan_pan");
                }
                if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN) {
                   GameStatsManager.getInstance().Event("zhuan_pan");
                }
            }
        
    }

    /// <summary>
    /// Refreshes displays that can change while the menu is hidden. If the start-battle tutorial is
    /// not yet done, it is shown after a 0.5 s delay.
    /// </summary>
    void OnEnable()
    {
        rest_pve_power();
        rest_hero_icon();
        reset_trib_info();
        if (!TutoralManager.getInstance().get_tutoral_state(Define.Tutoral_Type.StartBattleTutoral)) {
            Invoke("delay_show_tutoral", 0.5f);
        }
    }

    /// <summary>
    /// Red dots are recomputed every frame rather than on events.
    /// </summary>
    void Update() {

        refresh_red_dot();


    }

    void delay_show_tutoral() {
        TutoralManager.getInstance().show_tutoral_bytype(Define.Tutoral_Type.StartBattleTutoral);
        if(Define.is_igworks_activity){
            IgaworkUtil.AddNewUserSession("xin_shou_yin_dao_kai_shi");
        }
    }

    /// <summary>
    /// Every dot also requires Define.active_red_dot_tip. The store dot appears once the current
    /// time passes FreashSundryShopTime and the shop is unlocked. The activity dot appears if any
    /// VIP reward or login reward is available, or if the activity menu has never been entered.
    /// </summary>
    void refresh_red_dot() {
        sign_in_tip.SetActive(!Red_Dot.has_sign_in && Define.active_red_dot_tip);
        mail_tip.SetActive(Red_Dot.has_new_mail && Define.active_red_dot_tip);
         store_tip.SetActive((DateTime.Now > Game_Data.FreashSundryShopTime) && Common.get_menu_state(Define.UI_submenu.Shop_menu) && Define.active_red_dot_tip);
        friend_tip.SetActive(Red_Dot.has_new_friend && Define.active_red_dot_tip);
        task_tip.SetActive(Red_Dot.has_task_complete && Define.active_red_dot_tip);
        activity_tip.SetActive((Game_Data.todays_month_vip_reward || Game_Data.todays_life_vip_reward || Game_Data.activity_can_login_today || !Red_Dot.has_enter_activity) && Define.active_red_dot_tip);
        lucky_tip.SetActive(Red_Dot.lucky_roll_remain_time>0 && Define.active_red_dot_tip);
    
        // With clans unavailable, clan_tip keeps whatever state it already had. Otherwise it shows
        // only for the clan leader, and only while apply_count_red_dot is above 0.
        if (!Define.is_clan_avaliable)
            return;
        if (Game_Data.my_clan.clan_name == string.Empty) {
            clan_tip.SetActive(false);
        } else if (Game_Data.my_clan.clan_leader_name != Game_Data.tribe.name) {
            clan_tip.SetActive(false);
        } else if(Game_Data.my_clan.apply_count_red_dot>0){

        clan_tip.SetActive(Define.active_red_dot_tip);
        }else {
        clan_tip.SetActive(false);}
        
    }
    public void rest_hero_icon() {
        Sprite head_icon = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_SAMLL_HERO, Game_Data.HeadIconId);
        headIcon.sprite = head_icon;
    }

    /// <summary>
    /// Loads the text tip prefab and shows the localized temporary_forbiden message for 2 seconds.
    /// </summary>
    public void tip() {
         var tip_obj = Singleton<ResourcesManager>.GetInstance().CreatePrefab("Prefabs/UI/Tips/TextTip");
         var text_tip=tip_obj.GetComponent<Text_tip>();
      
        string tip=Language_manager.get_value(Define.string_type.Tip, "temporary_forbiden");
         text_tip.init(tip,2.0f);
    
    }

    /// <summary>
    /// Requests only the first page of mail, 20 entries per page.
    /// </summary>
    void apply_mails() {
        if (!Define.has_call_back)
            return;
        ActionParam param = new ActionParam();
        int PageIndex = 1;
        int PageSize = 20;
        param["PageIndex"] = PageIndex;
        param["PageSize"] = PageSize;

        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        Net.Instance.Send(CMD_GET_MAIL_DISPLAY, this.GetMailBagCallback, param,true);
       
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }
    
    /// <summary>
    /// The mail submenu opens before the flag is cleared and the timer stopped.
    /// </summary>
    private void GetMailBagCallback(ActionResult actionResult)
    {
        

        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Xinxiang_menu, false, false);
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
    }
    /// <summary>
    /// Below level 50, the bar fills from the current level's Prosperity threshold toward the next
    /// one. With thresholds 100 and 300 and boom 200, fill = 1 - (300-200)/(300-100) = 0.5 and the
    /// text reads "200/300". If boom has reached the next threshold, a level-up request is made
    /// instead and the labels are left unchanged.
    /// </summary>
    void reset_trib_info() {
        int o_lv = Game_Data.tribe.level;
        if (o_lv < 50) {
            int next_level_require_exp = Base_Data.tribeLevelUpdateData[o_lv + 1].Prosperity;
            int cur_level_require_exp = Base_Data.tribeLevelUpdateData[o_lv].Prosperity;
            int cur_exp = Game_Data.tribe.boom;
            if (cur_exp >= next_level_require_exp) {
                apply_trib_lv_up();
            } else {
                tribExp.fillAmount = 1 - ((float)(next_level_require_exp - cur_exp) * 1.0f / (float)(next_level_require_exp - cur_level_require_exp));
                tribinfo.text = cur_exp + "/" + next_level_require_exp;
                tribLv.text = "Lv." + Game_Data.tribe.level;
            }
        } else {
             // At level 50 and above, boom is capped at the current level's threshold and fill is
             // boom/threshold. With a threshold of 1000 and boom 1200, the text reads "1000/1000"
             // and the bar is full.
             int next_level_require_exp = Base_Data.tribeLevelUpdateData[o_lv].Prosperity;
            int cur_exp = Game_Data.tribe.boom;
            if(cur_exp>next_level_require_exp){
              cur_exp=next_level_require_exp;
            }
            tribExp.fillAmount = 1 - ((float)(next_level_require_exp - cur_exp) * 1.0f / (float)(next_level_require_exp));
            tribinfo.text = cur_exp + "/" + next_level_require_exp;
            tribLv.text = "Lv." + Game_Data.tribe.level;
        }
    }

    /// <summary>
    /// If a request is pending, the level-up is retried every 0.1 s until the flag frees up.
    /// </summary>
    void apply_trib_lv_up()
    {
        if (!Define.has_call_back)
        {
            Invoke("delay_apply_lvup", 0.1f);
            return;
        }
        delay_apply_lvup();
    }

    void delay_apply_lvup()
    {
        if (!Define.has_call_back)
        {
            // Cancelling first keeps only one delayed retry scheduled at a time.
            CancelInvoke("delay_apply_lvup");
            Invoke("delay_apply_lvup", 0.1f);
            return;
        }
       
        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        Net.Instance.Send(CMD_TRIBE_VIEW, this.trib_lv_callback, null,true);
        Define.has_call_back = false;
        TimeOutManager.getInstance().start_timer();
    }

    /// <summary>
    /// The local level goes up by one, then reset_trib_info runs again. If boom still exceeds the
    /// next threshold, that call finds the flag still false and schedules another level-up, so
    /// several levels can be gained one request at a time.
    /// </summary>
    private void trib_lv_callback(ActionResult reslut)
    {
        Game_Data.tribe.level++;
        reset_trib_info();
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();

        Game_Data.save_foevertask(Define.ForEverTaskType.kTribeLv, 1);
       
        // Only the kWideA channel reports the role's current data to the SDK manager after a
        // level-up.
        if(GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWideA){
            
            UserInfo value=new UserInfo();
           
            value.roleCTime=Define.zaldevex_sdk_key;
            value.playerId=GameSetting.Instance.roleData.RoleId;
            value.serverName=GameSetting.Instance.ServerName;
            value.serverId=GameSetting.Instance.ServerID;
            value.playerName=GameSetting.Instance.roleData.RoleName;
            value.playerLevel=GameSetting.Instance.roleData.Level;
            value.experience=GameSetting.Instance.roleData.Exp;
            value.coin=GameSetting.Instance.roleData.Gold;
            value.sceneValue=2;
            
           Zaldevex_manager.Ins().outInGame(value);
            
        }
    }

    private void iga_pop() {
      
    }

    /// <summary>
    /// Follows the same request path as apply_activity. The callback additionally calls
    /// denglu(null) on the opened activity popup.
    /// </summary>
    void apply_activity_fk() {

        Define.has_call_back = false;
        ActionParam param = new ActionParam();
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);

        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide ||GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN)  {
            Net.Instance.Send(CMD_ACTIVITY_INFO_VIEW, this.wide_one_bill_fk, param, true);
        } else {
            Net.Instance.Send(CMD_ACTIVITY_INFO_VIEW, this.acitivity_callback_fk, param, true);
        }
       
        TimeOutManager.getInstance().start_timer();
    }

    private void wide_one_bill_fk(ActionResult result)
    {
        NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream,true);
        Net.Instance.Send(CMD_GET_WIDE_ONE_BILL_PRODUCT, this.acitivity_callback_fk, null,true);
    }


    void acitivity_callback_fk(ActionResult actionResult) {

        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        
         if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide ||GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN)  {
            var huodong_menu=Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu_wide, true, true, false);
            huodong_menu.denglu(null);
         }else {
            var huodong_menu=Define.UI_Root_mngr.open_popmenu_and_get_manager<Huodong_popmenu_manager>(Define.UI_popmenu.Huodong_popmenu, true, true, false);
            huodong_menu.denglu(null);
         }
          if(Define.is_igworks_activity){
            IgaworkUtil.AddInAppActivities("huo_dong");
         }
        
         if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN) {
             GameStatsManager.getInstance().Event("huo_dong");
         }
    }

}
