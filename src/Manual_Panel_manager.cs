/*
 * Drives the battle HUD for manual rhythm play. Each frame, Update animates six spectrum bars from
 * the battle audio, keeps the three-part boss HP display in step with Define.current_boss, and
 * eases the power bar toward a target value. The refresh methods are called after game events.
 * They read combo, group and god state from manual_mngr and set the texts, targets and effects
 * that Update or DOTween then animate. reset_panel_layout clears the boss state so the next boss
 * is picked up, and press_beat_btn forwards note presses to manual_mngr.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class Manual_Panel_manager : MonoBehaviour
{
    // ---------------------------- UI
    public Sprite[] btn_pressed_sprite;
    public Sprite[] btn_unpressed_sprite;
    public List<Image> god_btn_img_list = new List<Image>();
    public List<GameObject> god_effect_obj_list = new List<GameObject>();
    public List<Animator> god_effect_ani_list = new List<Animator>();
    public List<Outline> god_state_outline_list = new List<Outline>();
    public List<GameObject> note_btn_obj_list = new List<GameObject>();
    public List<Image> note_btn_img_list = new List<Image>();
    public List<Animator> note_btn_effect_ani_list = new List<Animator>();
    /// <summary>
    /// Outline colour that refresh_god sets on each filled god slot before tweening it back to
    /// white.
    /// </summary>
    private Color font_color = Common.set_color_by_int(255, 142, 0, 255);

    public Sprite[] god_highlight_sprite;
    public Sprite[] god_lowlight_sprite;
    public Sprite[] bg_bottom_sprite;
    public Sprite[] bg_up_sprite;
    public Sprite[] pause_sprite;
    public Sprite[] power_bar_sprite;

    private Transform combo_effect_transform;
    private GameObject combo_effect_obj;
    /// <summary>
    /// Combo currently shown; refresh_combo_count compares against it to choose between an animated
    /// rise and an immediate drop.
    /// </summary>
    private int last_combo;

    public Sprite[] gods_code_sprite;
    public Sprite[] gods_code_cover_sprite;
    public Sprite donkey_god_blame;
    public Sprite donkey_god_life;

    /// <summary>
    /// Set once the boss portrait, name and level are filled; reset_panel_layout clears it.
    /// </summary>
    private bool has_got_boss;

    private AudioSource m_audio;

    /// <summary>
    /// Target fill for power_bar_img. refresh_power_bar sets it, and update_power_bar moves toward
    /// it by at most 0.01 per frame.
    /// </summary>
    private float power_bar_display_count;

    // ---------------------------- object
    public Manual_Battle_manager manual_mngr;
    public Image up_bg_img;
    public Image bottom_bg_img;
    public Image pause_btn_img;
    public Image boss_portrait;
    public Text boss_name_txt;
    public Text boss_level_txt;
    public Image boss_hp_bar_img_1;
    public Image boss_hp_bar_img_2;
    public Image boss_hp_bar_img_3;
    public Text combo_txt;
    public Image power_bar_img;
    public List<Image> spectrum_list = new List<Image>();

    public List<GameObject> full_bar_effect_obj_list = new List<GameObject>();

    public GameObject fire_effect;
    public GameObject screen_effect;

    public Image descent_effect;

    public Text combo_effect_txt;

    public Text power_txt;

    public GameObject code_container;

    public List<GameObject> gods_code_objs = new List<GameObject>();
    public List<Image> gods_code_imgs = new List<Image>();
    public List<Image> gods_code_cover_imgs = new List<Image>();
    public List<Text> gods_code_txts = new List<Text>();

    public GameObject btn_container;

    public GameObject spectrum_obj;
    public GameObject power_obj;
    

    


    // ---------------------------- interface
    public void enter_donkey()
    {
        // Swaps the code sprites for god types 2 and 11, because refresh_gods_code indexes
        // gods_code_sprite by type minus 1.
        gods_code_sprite[1] = donkey_god_blame;
        gods_code_sprite[10] = donkey_god_life;
    }

    // ---------------------------- private functions
    private float[] cover_fill_list = new float[] {
        1f,0.95f,
        0.95f,0.88f,
        0.88f,0.83f,
        0.83f,0.75f,
        0.75f,0.645f,
        0.59f,0.53f,
        0.53f,0.47f,
        0.41f,0.35f,
        0.35f,0.23f,
        0.23f,0.17f,
        0.17f,0.11f,
        0.06f,
        0f
    };



    private void OnEnable()
    {
        // Resets the combo display on every enable. The combo effect references are cached here,
        // so they exist before any combo refresh uses them.
        combo_txt.text = "0";
        combo_effect_obj = combo_effect_txt.gameObject;
        combo_effect_transform = combo_effect_txt.transform;
        combo_effect_obj.SetActive(false);
        last_combo = 0;
        // Battle audio source whose spectrum update_spectrum samples each frame.
        m_audio = Audio_manager.Ins().battle_as;

        // Crow mode hides the god code slots and the god button row.
        if (Define.is_crow_mode)
        {
            code_container.SetActive(false);
            btn_container.SetActive(false);
        }
    }

    private void Update()
    {
        update_spectrum();
        update_boss_hp();
        update_power_bar();
    }

    private void update_spectrum()
    {
        // Reads 64 frequency bins from channel 0 and shows six of them, spaced 9 apart: bins 12,
        // 21, 30, 39, 48 and 57. Values are scaled by 30, and Image clamps fillAmount to the range
        // 0 to 1.
        float[] spectrum = m_audio.GetSpectrumData(64, 0, FFTWindow.Rectangular);
        for (int i = 0; i < 6; i++)
        {
            spectrum_list[i].fillAmount = spectrum[12 + i * 9] * 30;
        }
    }

    private void update_boss_hp()
    {
        if (Define.current_boss.Count > 0)
        {
            // The first frame with a boss only fills the portrait, name and level; the HP bars
            // start updating on the next frame.
            if (!has_got_boss)
            {
                boss_portrait.enabled = true;
                int boss_id = Define.current_boss[0].fightUnitAttribute.id;
                // Ids above boss_start use the boss icon at id minus 901 and their own creature
                // name. Other ids use icon 31 and the elite name.
                if (boss_id > Define.boss_start)
                {
                    boss_portrait.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_BOSS,
                                Define.current_boss[0].fightUnitAttribute.id - 901);
                    boss_name_txt.text = Language_manager.get_value(Define.string_type.Creature,
                                Base_Data.creature[Define.current_boss[0].fightUnitAttribute.id].name_key);
                }
                else
                {
                    boss_portrait.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_BOSS, 31);
                    boss_name_txt.text = Language_manager.get_value(Define.string_type.Creature, "boss_elite");
                }
                boss_level_txt.text = "Lv." + Define.current_boss[0].fightUnitAttribute.level;
                has_got_boss = true;
            }
            else
            {
                // Sums HP over all current bosses, so several bosses share one set of bars.
                int current_hp = 0;
                int max_hp = 0;
                foreach (FightUnit fu in Define.current_boss)
                {
                    current_hp += fu.currentHp;
                    max_hp += fu.MaxHP;
                }
                float ratio = (float)current_hp / (float)max_hp;

                // Each image shows one third of the total HP, and values outside 0 to 1 clamp. For
                // example, a ratio of 0.5 gives -0.5, 0.5 and 1.5, so image 1 is empty, image 2 is
                // half full and image 3 is full.
                boss_hp_bar_img_1.fillAmount = ratio * 3 - 2;
                boss_hp_bar_img_2.fillAmount = ratio * 3 - 1;
                boss_hp_bar_img_3.fillAmount = ratio * 3;
            }
        }
        else
        {
            boss_portrait.enabled = false;
            boss_name_txt.text = string.Empty;
            boss_level_txt.text = string.Empty;
            boss_hp_bar_img_1.fillAmount = 0f;
            boss_hp_bar_img_2.fillAmount = 0f;
            boss_hp_bar_img_3.fillAmount = 0f;
        }
    }

    public void reset_panel_layout()
    {
        // Clearing has_got_boss makes update_boss_hp refill the portrait and texts for the next
        // boss.
        has_got_boss = false;
        boss_name_txt.text = string.Empty;
        boss_level_txt.text = string.Empty;
        boss_portrait.enabled = false;
        boss_hp_bar_img_1.fillAmount = 1f;
        boss_hp_bar_img_2.fillAmount = 1f;
        boss_hp_bar_img_3.fillAmount = 1f;
        // panel_age selects the background and pause sprites. A boss fight uses the upper
        // background stored three slots after the age's normal one.
        int my_age = (int)Define.panel_age;
        bottom_bg_img.sprite = bg_bottom_sprite[my_age];
        up_bg_img.sprite = bg_up_sprite[my_age];
        if (Define.current_boss.Count > 0 && Define.current_boss[0].fightUnitAttribute.id >= Define.boss_start)
        {
            up_bg_img.sprite = bg_up_sprite[my_age + 3];
        }
        pause_btn_img.sprite = pause_sprite[my_age];
    }

    public void refresh_all_ui()
    {
        refresh_combo_count();
        refresh_power_bar();
        refresh_god();
        refresh_gods_code();
    }

    public void refresh_gods_code()
    {
        // Shows up to three code slots. A slot is hidden when current_gods has no entry for it or
        // the entry is 0 or less.
        for (int i = 0; i < 3; i++)
        {
            if (i < Game_Data.current_gods.Count)
            {
                gods_code_objs[i].SetActive(true);
                if (Game_Data.current_gods[i] <= 0)
                {
                    gods_code_objs[i].SetActive(false);
                    continue;
                }
                int god_type = Game_Data.gods[Game_Data.current_gods[i]].type;
                string key = "god_name_" + god_type;
                gods_code_txts[i].text = Language_manager.get_value(Define.string_type.Ui, string.Format(key));
                // God types count from 1, while the sprite arrays count from 0.
                gods_code_imgs[i].sprite = gods_code_sprite[god_type - 1];
                gods_code_cover_imgs[i].sprite = gods_code_cover_sprite[god_type - 1];
                // In donkey mode the cover starts empty, and refresh_code_cover returns early, so
                // it stays empty. Otherwise the cover starts full and shrinks beat by beat.
                if (Define.is_donkey_mode)
                {
                    gods_code_cover_imgs[i].fillAmount = 0;
                }
                else
                {
                    gods_code_cover_imgs[i].fillAmount = 1;
                }
            }
            else
            {
                gods_code_objs[i].SetActive(false);
            }
        }
    }

    public void refresh_power_bar()
    {
        // A new god fills the bar by group count in twelfths, so 6 groups give 0.5. Otherwise the
        // last usable god's power level fills whole thirds, and each group adds an eighteenth at
        // level 1 or a fifteenth above it; level 1 with 9 groups gives 1/3 + 0.5 ≈ 0.83.
        if (manual_mngr.god_is_new())
        {
            power_bar_display_count = manual_mngr.get_group_count() / 12f;
        }
        else
        {
            // Indexes the last usable god, so that list must hold at least one entry whenever
            // god_is_new() is false.
            int power_index = manual_mngr.get_can_use_god().Count - 1;
            int power_level = manual_mngr.get_can_use_god()[power_index].power_level;
            int group_count = manual_mngr.get_group_count();
            if (power_level == 1)
            {
                power_bar_display_count = power_level / 3f + group_count / 18f;
            }
            else
            {
                power_bar_display_count = power_level / 3f + group_count / 15f;
            }
        }
    }

    private void update_power_bar()
    {
        // Moves at most 0.01 per frame toward the target without overshooting it. Sprite 1 shows
        // while the bar falls, sprite 0 otherwise.
        if (power_bar_display_count < power_bar_img.fillAmount)
        {
            power_bar_img.sprite = power_bar_sprite[1];
            power_bar_img.fillAmount -= Mathf.Min(0.01f, power_bar_img.fillAmount - power_bar_display_count);
        }
        else
        {
            power_bar_img.sprite = power_bar_sprite[0];
            if (power_bar_display_count > power_bar_img.fillAmount)
            {
                power_bar_img.fillAmount += Mathf.Min(0.01f, power_bar_display_count - power_bar_img.fillAmount);
            }
        }
        // Effect i lights once the bar reaches (i+1)/3, so a fill of 0.7 lights the first two.
        for (int i = 0; i < 3; i++)
        {
            full_bar_effect_obj_list[i].SetActive(power_bar_img.fillAmount >= (i + 1) / 3f);
        }
    }


    public void refresh_combo_count()
    {
        int new_combo = manual_mngr.get_combo_count();
        // Calf mode caps the shown combo at 999, other modes at 99.
        if (Define.is_calf_mode)
        {
            if (new_combo > 999)
            {
                new_combo = 999;
            }
        }
        else
        {
            if (new_combo > 99)
            {
                new_combo = 99;
            }
        }
        
        // In calf mode a rise is shown directly; in other modes combo_get animates it. A drop is
        // shown at once, and an equal value changes nothing.
        if (last_combo < new_combo)
        {
            if (Define.is_calf_mode)
            {
                last_combo = new_combo;
                combo_txt.text = new_combo.ToString();
            }
            else
            {
                combo_get(new_combo);
            }
            
        }
        else if (last_combo > new_combo)
        {
            last_combo = new_combo;
            combo_txt.text = new_combo.ToString();
        }

        // The screen effect follows manual_mngr.is_fever on every refresh.
        screen_effect.SetActive(manual_mngr.is_fever());
    }

    private void combo_get(int new_count)
    {
        last_combo = new_count;
        combo_effect_obj.SetActive(true);
        // Kills running tweens so rapid combos restart the pop cleanly. combo_txt takes the current
        // combo only when the fade completes, so the main counter lags by 0.1s.
        combo_effect_txt.DOKill();
        combo_effect_transform.DOKill();
        combo_effect_txt.text = new_count.ToString();
        combo_effect_transform.localScale = Common.set_v3(3f, 3f, 0);
        combo_effect_txt.color = Common.set_color(1f, 1f, 1f, 0.1f);
        combo_effect_transform.DOScale(Common.set_v3(0.5f, 0.5f, 0), 0.1f).SetEase(Ease.Linear);
        combo_effect_txt.DOFade(1, 0.1f).OnComplete(() =>
        {
            combo_effect_obj.SetActive(false);
            combo_txt.text = last_combo.ToString();
        }).SetEase(Ease.Linear);
    }

    private void combo_lose(int new_count)
    {
        // Reverse of combo_get. The effect text starts with the old value at full opacity and
        // grows as it fades, while combo_txt takes the new value at once.
        last_combo = new_count;
        combo_effect_obj.SetActive(true);
        combo_effect_txt.DOKill();
        combo_effect_transform.DOKill();
        combo_effect_txt.text = combo_txt.text;
        combo_txt.text = new_count.ToString();
        combo_effect_transform.localScale = Common.set_v3(0.5f, 0.5f, 0);
        combo_effect_txt.color = Common.set_color(1f, 1f, 1f, 1);
        combo_effect_transform.DOScale(Common.set_v3(3f, 3f, 0), 0.1f).SetEase(Ease.Linear);
        combo_effect_txt.DOFade(0.1f, 0.1f).OnComplete(() =>
        {
            combo_effect_obj.SetActive(false);
        }).SetEase(Ease.Linear);
    }

    public void refresh_god()
    {
        // Slots up to the last usable god show its icon and an outline flash. Later slots get the
        // low-light sprite and no effect.
        bool is_new = manual_mngr.god_is_new();
        int power_index = manual_mngr.get_can_use_god().Count - 1;
        for (int i = 0; i < 3; i++)
        {
            if (i <= power_index)
            {
                int god_index = manual_mngr.get_can_use_god()[i].god_index;
                int god_type = Game_Data.gods[god_index].type;
                int power_level = manual_mngr.get_can_use_god()[i].power_level;
                god_btn_img_list[i].sprite = god_highlight_sprite[Base_Data.god[god_type].icon_index];
                god_state_outline_list[i].DOKill();
                god_state_outline_list[i].effectColor = font_color;
                god_state_outline_list[i].DOColor(Color.white, 0.2f);

                // These channels never show the god effect.
                if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide
                    || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA
                    || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN
                    || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN
                    || GameSetting.CHANNEL_TYPE == Define.Channel_Type.kRALTAFEN)
                {
                    god_effect_obj_list[i].SetActive(false);
                }
                else
                {
                    // At level 1 the effect shows only on the latest slot, and only when the god
                    // is not new, playing god_2. At levels 2 and 3 the effect always shows: god_2
                    // plays on that latest non-new slot, and god_1 or god_3 plays on the rest.
                    switch (power_level)
                    {
                        case 1:
                            if (is_new
                            || i != power_index)
                            {
                                god_effect_obj_list[i].SetActive(false);
                            }
                            else
                            {
                                god_effect_obj_list[i].SetActive(true);
                                god_effect_ani_list[i].Play("god_2", -1, 0);
                            }
                            break;
                        case 2:
                            god_effect_obj_list[i].SetActive(true);
                            if (is_new
                                || i != power_index)
                            {
                                god_effect_ani_list[i].Play("god_1", -1, 0);
                            }
                            else
                            {
                                god_effect_ani_list[i].Play("god_2", -1, 0);
                            }
                            break;
                        case 3:
                            god_effect_obj_list[i].SetActive(true);
                            if (is_new
                                || i != power_index)
                            {
                                god_effect_ani_list[i].Play("god_3", -1, 0);
                            }
                            else
                            {
                                god_effect_ani_list[i].Play("god_2", -1, 0);
                            }
                            break;
                    }
                }

                

            }
            else
            {
                god_btn_img_list[i].sprite = god_lowlight_sprite[0];
                god_effect_obj_list[i].SetActive(false);
            }
        }
    }

    public void add_god()
    {
        // Animates the latest god's icon from a large image near the top into its slot over 0.15s,
        // then shakes the screen and plays the drop sound.
        int power_index = manual_mngr.get_can_use_god().Count - 1;
        int god_index = manual_mngr.get_can_use_god()[power_index].god_index;
        int god_type = Game_Data.gods[god_index].type;
        int power_level = manual_mngr.get_can_use_god()[power_index].power_level;
        descent_effect.gameObject.SetActive(true);
        descent_effect.sprite = god_highlight_sprite[Base_Data.god[god_type].icon_index];
        descent_effect.color = Common.set_color(1f, 1f, 1f, 0.1f);
        RectTransform descent_rect = descent_effect.GetComponent<RectTransform>();
        descent_rect.sizeDelta = Common.set_v2(960f, 792f);
        descent_rect.localPosition = Common.set_v3(0, 200f, 0);
        descent_effect.DOFade(1, 0.15f);
        descent_rect.DOSizeDelta(Common.set_v2(160f, 132f), 0.15f);
        // The slot x position is power_index*164 - 104, so slots 0, 1 and 2 land at -104, 60 and
        // 224.
        descent_rect.DOLocalMove(Common.set_v3(power_index * 164 - 104, -134f, 0), 0.15f).OnComplete(() =>
        {
            descent_effect.gameObject.SetActive(false);
            Define.UI_Root_mngr.shake_ui_screen(0.6f, 20);
            Audio_manager.Ins().play_se("drop", 1f);
        });
    }

    public void press_beat_btn(int index)
    {
        // Only a press calls note_btn_pressed; unpress_beat_btn restores the visuals without
        // notifying manual_mngr.
        Common.btn_pressed_without_sound(note_btn_obj_list[index]);
        note_btn_img_list[index].sprite = btn_pressed_sprite[index];
        highlight_btn(index);
        manual_mngr.note_btn_pressed(index);
    }

    public void unpress_beat_btn(int index)
    {
        Common.btn_unpressed(note_btn_obj_list[index]);
        note_btn_img_list[index].sprite = btn_unpressed_sprite[index];
    }

    private void highlight_btn(int index)
    {
        // The animator state is named by the button index, so button 0 plays state "0".
        note_btn_effect_ani_list[index].Play(index.ToString(), -1, 0);
    }

    public void refresh_code_cover(int code_index, int beat_index)
    {
        if (Define.is_donkey_mode)
        {
            return;
        }
        // cover_fill_list holds 24 values falling from 1 to 0. Beat 4 leaves 0.75 covered and beat
        // 23 clears the cover. Indices 1 and 2 both hold 0.95, so some beats leave the fill
        // unchanged.
        gods_code_cover_imgs[code_index].fillAmount = cover_fill_list[beat_index];
    }
}
