/*
 * Shows a seven-day sign-in panel and carries out the daily sign-in. Each time the object is
 * enabled, init reads the signed-day count and today's sign flag, fills the day tiles and the
 * three-slot seventh-day panel from the Base_Data.sign reward strings, marks past days as done and
 * animates today's slot. Clicking today's tile or the seventh panel goes through qiandao_click to
 * apply_sign, which sends request 1032 under the global Define.has_call_back busy flag.
 * SignInCallback then updates the sign-in counters, marks the day done and grants that day's
 * rewards on the client. qiandao_index and can_sign are the state shared by init, the click
 * handlers and the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class Qiandao_menu_manager : MonoBehaviour
{
    public Sprite nomalSprite;
    public Sprite completeSprite;
    public Sprite seven_nomalSprite;
    public Sprite seven_completeSprite;
    public Image seven_bg;
    public GameObject seven_duihao;
    public Text seventext;
    public RectTransform Contaner;
    GameObject qiandao_element;
    /// <summary>
    /// Day tiles in display order; tile i shows the reward of day i+1 and each object needs a
    /// qiandao_item component.
    /// </summary>
    public List<GameObject> item_list = new List<GameObject>();
    /// <summary>
    /// The three reward slots of the seventh-day panel, matched by index with seven_item_count_list
    /// and seven_anim_list; init and SignInCallback always touch indices 0 to 2, so each of these
    /// lists needs at least three entries.
    /// </summary>
    public List<Image> seven_item_list = new List<Image>();
    public List<Text> seven_item_count_list = new List<Text>();
    public List<UGUISpriteAnimation> seven_anim_list = new List<UGUISpriteAnimation>();
    /// <summary>
    /// Number of days already signed, read in init and not refreshed after a sign-in, so inside
    /// SignInCallback it still holds the zero-based index of the day just signed.
    /// </summary>
    int qiandao_index;
    /// <summary>
    /// True while today's sign-in has not been done; cleared by SignInCallback.
    /// </summary>
    bool can_sign;
    /// <summary>
    /// Day label colour for unsigned days; signcolor marks signed days.
    /// </summary>
    Color nomalcolor = Common.set_color_by_int(255, 255, 200, 255);
    Color signcolor = Common.set_color_by_int(255, 200, 0, 255);


    void Awake()
    {

    }

    /// <summary>
    /// Rebuilds the whole panel each time it is shown, so sign-in state changed elsewhere is picked
    /// up when the panel is reopened.
    /// </summary>
    void OnEnable()
    {
        init();
    }

    void init()
    {
        // Example: with TotalSignDay 2, tiles 0 and 1 are marked done, and tile 2 plays its
        // animation only if today is still unsigned.
        qiandao_index = Game_Data.TotalSignDay;
        can_sign = !Red_Dot.has_sign_in;
        for (int i = 0; i < item_list.Count; i++)
        {
            qiandao_item item = item_list[i].GetComponent<qiandao_item>();
            string daystr = Base_Data.sign[i + 1].Reward;
            // The tile treats the day's reward as one entry of the form type_id_count: reward[0]
            // picks the kind, reward[1] the table id (unused for gold, exp and diamond) and
            // reward[2] the amount shown.
            string[] reward = daystr.Split(new char[] { '_' });
            switch (int.Parse(reward[0]))
            {
                case 0:
                    item.itemImg.sprite = Preload.getInstance().GoldSprite;
                    item.countText.text = "" + int.Parse(reward[2]);
                    break;
                case 1:
                    item.itemImg.sprite = Preload.getInstance().ExpSprite;
                    item.countText.text = "" + int.Parse(reward[2]);
                    break;
                case 2:
                    item.itemImg.sprite = Preload.getInstance().DiamondSprite;
                    item.countText.text = "" + int.Parse(reward[2]);
                    break;
                case 3:
                    // Types 3 to 7 look the id up in their data table to get the icon index passed
                    // to Preload.
                    int fish_icon = Base_Data.fish[int.Parse(reward[1])].icon_index;
                    item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, fish_icon);
                    item.countText.text = "" + int.Parse(reward[2]);
                    break;
                case 4:
                    int totem_icon = Base_Data.totem[int.Parse(reward[1])].icon_index;
                    item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM, totem_icon);
                    item.countText.text = "" + int.Parse(reward[2]);
                    break;
                case 5:
                    int material_icon = Base_Data.material[int.Parse(reward[1])].icon_index;
                    item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, material_icon);
                    item.countText.text = "" + int.Parse(reward[2]);
                    break;
                case 6:
                    int item_icon = Base_Data.item[int.Parse(reward[1])].icon_index;
                    item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM, item_icon);
                    item.countText.text = "" + int.Parse(reward[2]);
                    break;
                case 7:
                    int hero_icon = Base_Data.creature[int.Parse(reward[1])].icon_index;
                    item.itemImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_HERO, hero_icon);
                    item.countText.text = "" + int.Parse(reward[2]);
                    break;
            }
            // Reset to the unsigned look first, because tiles are reused across enables and may
            // still show an earlier state.
            item.dayText.color = nomalcolor;
            item.bgImg.sprite = nomalSprite;
            item.duihao.SetActive(false);
            item.anim.gameObject.SetActive(false);
            // Removing and then assigning leaves exactly one item_click handler however often init
            // runs.
            MyButton.Get(item.itemImg.gameObject).onClick -= item_click;
            MyButton.Get(item.itemImg.gameObject).onClick = item_click;
            Common.setButtonEventListener(item.itemImg.gameObject);

            if (i < qiandao_index)
            {
                item.bgImg.sprite = completeSprite;

                item.duihao.SetActive(true);
                item.dayText.color = signcolor;
            }

            // Only today's tile is animated, and only while it can still be signed.
            if (i == qiandao_index && can_sign)
            {
                item.anim.gameObject.SetActive(true);
                item.anim.Play();
            }
        }



        // The day 7 reward holds several entries joined by '|', each in type_id_count form; the
        // panel shows the first three, so the string must contain at least three entries.
        string seven_daystr = Base_Data.sign[7].Reward;
        string[] seven_reward = seven_daystr.Split(new char[] { '|' });

        for (int i = 0; i < 3; i++)
        {
            string[] single_reward = seven_reward[i].Split(new char[] { '_' });
            switch (int.Parse(single_reward[0]))
            {
                case 0:
                    seven_item_list[i].sprite = Preload.getInstance().GoldSprite;
                    seven_item_count_list[i].text = "" + int.Parse(single_reward[2]);
                    break;
                case 1:
                    seven_item_list[i].sprite = Preload.getInstance().ExpSprite;
                    seven_item_count_list[i].text = "" + int.Parse(single_reward[2]);
                    break;
                case 2:
                    seven_item_list[i].sprite = Preload.getInstance().DiamondSprite;
                    seven_item_count_list[i].text = "" + int.Parse(single_reward[2]);
                    break;
                case 3:
                    int fish_icon = Base_Data.fish[int.Parse(single_reward[1])].icon_index;
                    seven_item_list[i].sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, fish_icon);
                    seven_item_count_list[i].text = "" + int.Parse(single_reward[2]);
                    break;
                case 4:
                    int totem_icon = Base_Data.totem[int.Parse(single_reward[1])].icon_index;
                    seven_item_list[i].sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM, totem_icon);
                    seven_item_count_list[i].text = "" + int.Parse(single_reward[2]);
                    break;
                case 5:
                    int material_icon = Base_Data.material[int.Parse(single_reward[1])].icon_index;
                    seven_item_list[i].sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, material_icon);
                    seven_item_count_list[i].text = "" + int.Parse(single_reward[2]);
                    break;
                case 6:
                    int item_icon = Base_Data.item[int.Parse(single_reward[1])].icon_index;
                    seven_item_list[i].sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM, item_icon);
                    seven_item_count_list[i].text = "" + int.Parse(single_reward[2]);
                    break;
            }
            // The slot animations start hidden; only the today-is-day-7 branch below turns them
            // on.
            seven_anim_list[i].gameObject.SetActive(false);
        }

        // The -= before += keeps repeated enables from stacking handlers on the seventh panel.
        MyButton.Get(seven_bg.gameObject).onClick -= seven_item_click;
        MyButton.Get(seven_bg.gameObject).onClick += seven_item_click;
        Common.setButtonEventListener(seven_bg.gameObject);


        seventext.color = nomalcolor;
        // qiandao_index + 1 is the day number to be signed next: above 7 means all seven days are
        // done, and exactly 7 with can_sign means today is day 7.
        if (qiandao_index + 1 > 7)
        {
            seven_duihao.SetActive(true);
            seven_bg.sprite = seven_completeSprite;
            seventext.color = signcolor;
        }
        else if (qiandao_index + 1 == 7 && can_sign)
        {
            seven_duihao.SetActive(false);
            seven_bg.sprite = seven_nomalSprite;
            for (int i = 0; i < 3; i++)
            {
                seven_anim_list[i].gameObject.SetActive(true);
                seven_anim_list[i].Play();
            }
        }
        else
        {
            seven_duihao.SetActive(false);
            seven_bg.sprite = seven_nomalSprite;
        }
    }

    /// <summary>
    /// Only the tile for the next day to sign accepts the click, identified by its parent's name.
    /// Example: qiandao_index 2 gives the name qiandao_element_3; any other tile, and that one once
    /// today is signed, shows the disable_sing tip.
    /// </summary>
    public void item_click(GameObject go)
    {
        string parent_name = go.transform.parent.name;
        string sign_slot_name = "qiandao_element_" + (qiandao_index + 1);
        if (parent_name.Equals(sign_slot_name))
        {
            if (can_sign)
            {
                qiandao_click();
            }
            else
            {
                string disable_tip = Language_manager.get_value(Define.string_type.Tip, "disable_sing");
                Common.tip(disable_tip);
            }
        }
        else {
            string disable_tip = Language_manager.get_value(Define.string_type.Tip, "disable_sing");  
            Common.tip(disable_tip);
        }

    }

    /// <summary>
    /// Signs whenever can_sign is set; unlike item_click it does not check which day is next.
    /// </summary>
    public void seven_item_click(GameObject go)
    {
        if (can_sign)
        {
            qiandao_click();
        }
        else
        {
            string disable_tip = Language_manager.get_value(Define.string_type.Tip, "disable_sing");
            Common.tip(disable_tip);
        }
    }

    /// <summary>
    /// 点击签到
    /// </summary>
    public void qiandao_click()
    {
        apply_sign();
    }

    /// <summary>
    /// Define.has_call_back acts as a global busy flag: it is cleared before the request and set
    /// again in SignInCallback, so clicks while a request is pending do nothing. The timeout timer
    /// runs until the callback stops it.
    /// </summary>
    void apply_sign()
    {
        if (!Define.has_call_back) return;

        Define.has_call_back = false;
        NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
        Net.Instance.Send(1032, SignInCallback, null, true);
        TimeOutManager.getInstance().start_timer();
    }

    /// <summary>
    /// Runs on the reply to request 1032. The local counters change first, then the tiles up to and
    /// including the day just signed are marked and that day's reward is granted on the client.
    /// </summary>
    void SignInCallback(ActionResult actionResult)
    {
        Red_Dot.has_sign_in = true;
        can_sign = false;
        Game_Data.TotalSignDay++;
        Define.has_call_back = true;
        TimeOutManager.getInstance().stop_timer();
        for (int i = 0; i < item_list.Count; i++)
        {
            qiandao_item item = item_list[i].GetComponent<qiandao_item>();
            // qiandao_index still holds the count from before the sign-in, so i <= qiandao_index
            // includes today's tile; with index 2, tiles 0 to 2 become done.
            if (i <= qiandao_index)
            {
                item.bgImg.sprite = completeSprite;
                item.duihao.SetActive(true);
                item.anim.gameObject.SetActive(false);
                item.dayText.color = signcolor;
            }
        }

        // True when the day just signed is day 7.
        if (qiandao_index + 1 == 7)
        {
            seven_duihao.SetActive(true);
            seven_bg.sprite = seven_completeSprite;
            for (int i = 0; i < 3; i++)
            {
                seven_anim_list[i].gameObject.SetActive(false);
            }
        }

        // Every '|'-separated entry of the day's reward is granted here, not only the single entry
        // shown on the tile.
        string reward_str = Base_Data.sign[qiandao_index + 1].Reward;
        string[] rewards = reward_str.Split(new char[] { '|' });
        for (int i = 0; i < rewards.Length; i++)
        {
            string[] reward = rewards[i].Split(new char[] { '_' });
            switch (int.Parse(reward[0]))
            {
                case 0:
                    Define.UI_Root_mngr.add_gold(int.Parse(reward[2]));
                    break;
                case 1:
                    Define.UI_Root_mngr.add_exp(int.Parse(reward[2]));
                    break;
                case 2:
                    Define.UI_Root_mngr.add_diamond(int.Parse(reward[2]));
                    break;
                case 3:
                    Game_Data.add_new_fish(int.Parse(reward[1]), int.Parse(reward[2]));
                    break;
                case 4:
                    Game_Data.add_new_totem(int.Parse(reward[1]), int.Parse(reward[2]));
                    break;
                case 5:
                    Game_Data.add_new_material(int.Parse(reward[1]), int.Parse(reward[2]));
                    break;
                case 6:
                    Game_Data.add_new_item(int.Parse(reward[1]), int.Parse(reward[2]));
                    break;
                // Type 7 is a hero of creature type reward[1], under the id the server gave it.
                case 7:
                    Game_Data.add_new_hero((int)actionResult["HEROID"], int.Parse(reward[1]), 1);
                    break;
            }
        }
        sign_success_tip();
    }

    void sign_success_tip()
    {
        Common.tip(Language_manager.get_value(Define.string_type.Tip, "sing_succ"));
    }

    public void back()
    {
        Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Op_Menu, false, false);
    }
}
