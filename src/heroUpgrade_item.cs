/*
 * Shows one hero's row in an upgrade list and drives leveling that hero. init and
 * refresh_attribute choose a mode from the creature's rank and level. A rank 4+ hero levels until
 * max and then loses its button. A lower-rank hero at max gets an evolve button that opens an
 * evolve submenu. Any other hero levels by one. Level-up requests go to the server as action 1010
 * and are gated by the shared Define.has_call_back flag and a timeout timer. The success callbacks
 * deduct gold and exp locally, raise the level, report the attack change to the manager set by
 * setManager, and recompute costs and the batch (up to ten levels) button.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class heroUpgrade_item : MonoBehaviour
{
	public Image iconImg;

	public Text nameText;

	public Text levelText;

	public Text AttackText;

	public Text ExpText;

	public Text AttackAddText;

	public Text GodAddText;

	public GameObject upBtn;

	public GameObject Mask;

	public Image ButtonImg;

	public Sprite evolveSprite;

	public Sprite upSprite;

	public Text BtnNameText;

	public GameObject ExpIconObj;

	public GameObject GoldIconObj;

	public GameObject TenAddBtn;

	public Text TenAddText;

	public Text TenExpAddText;

	public Text TenGoldAddText;

	public Outline Miaobian;

	public Transform NumAnimParent;

	public Transform EffectParent;

	/// <summary>
	/// Outline color used while the button levels the hero.
	/// </summary>
	private Color Miaobian1_color = new Color(0.3137255f, 0.47058824f, 0f);

	/// <summary>
	/// Outline color used while the button opens the evolve menu.
	/// </summary>
	private Color Miaobian2_color = new Color(0.7058824f, 0.39215687f, 0f);

	/// <summary>
	/// Cost of the next level, read from level_data[level + 1]; refresh_require does nothing while
	/// this is null.
	/// </summary>
	private Resource_Cost upgrade_cost;

	private Hero hero;

	private Hero_upgrade_manager manager;

	/// <summary>
	/// True when the main button opens an evolve menu instead of sending a level-up.
	/// </summary>
	private bool evolve_state;

	private bool init_state;

	/// <summary>
	/// Set when the batch button is shown, cleared when its fade finishes or the object is enabled.
	/// </summary>
	private bool ten_out_state;

	[HideInInspector]
	public int hero_id;

	/// <summary>
	/// Number of levels the batch button will buy; refresh_ten_ui trims it to what gold and exp
	/// both cover.
	/// </summary>
	private int ten_add_level;

	/// <summary>
	/// Summed gold for ten_add_level levels; ten_glory_cost is the matching exp sum.
	/// </summary>
	private int ten_glod_cost;

	private int ten_glory_cost;

	/// <summary>
	/// Gate for ten_add_click, true only after refresh_ten_ui found at least one affordable level.
	/// </summary>
	private bool ten_able;

	/// <summary>
	/// Carries the level count from play_up_effect to the "+N" popup in up_effect_end.
	/// </summary>
	private int temp_add_level;

	/// <summary>
	/// Prefabs are loaded from Resources on first use and reused afterwards.
	/// </summary>
	private GameObject UIEffectNum;

	private GameObject UpgreadEffect;

	// Use this for initialization
	private void Start()
	{
		Common.setButtonEventListener(upBtn);
		MyButton.Get(upBtn).onClick = up_click;
		Common.setButtonEventListener(TenAddBtn);
		MyButton.Get(TenAddBtn).onClick = ten_add_click;
		// Mask sits over the button when the cost is unaffordable, so its click shows a tip
		// instead of leveling.
		MyButton.Get(Mask).onClick = mask_click;
	}

	/// <summary>
	/// Mode depends on creature rank and level; only the third branch also calls refresh_attribute
	/// and shows AttackAddText.
	/// </summary>
	public void init(Hero _hero)
	{
		hero = _hero;
		hero_id = hero.dictionary_index;
		iconImg.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_SAMLL_HERO, Base_Data.creature[hero.type].icon_index);
		nameText.text = hero.name;
		AttackText.text = Common.get_attack_count(hero).ToString();
		levelText.text = "Lv." + hero.level;
		if (Base_Data.creature[hero.type].rank >= 4)
		{
			if (hero.level >= Base_Data.creature[hero.type].max_level)
			{
				evolve_state = false;
				ButtonImg.gameObject.SetActive(false);
				TenAddBtn.SetActive(false);
				Mask.SetActive(false);
			}
			else
			{
				// Index hero.level + 1 is the level being bought, so this is the price of the next
				// level-up.
				upgrade_cost = Base_Data.creature[hero.type].level_data[hero.level + 1].upgrade_cost;
				ExpText.text = Common.convert_int_to_string(upgrade_cost.exp);
				ButtonImg.sprite = upSprite;
				BtnNameText.text = Language_manager.get_value(Define.string_type.Tip, "lv_up");
				evolve_state = false;
				Miaobian.effectColor = Miaobian1_color;
				ButtonImg.gameObject.SetActive(true);
				ExpIconObj.SetActive(true);
				ExpText.gameObject.SetActive(true);
				GodAddText.gameObject.SetActive(true);
				GoldIconObj.SetActive(true);
				refresh_require();
			}
		}
		else if (hero.level >= Base_Data.creature[hero.type].max_level)
		{
			// Advances the tutorial when a lower-rank hero first shows the evolve button.
			TutoralManager.getInstance().Next(Define.Tutoral_Type.StartBattleTutoral);
			ButtonImg.sprite = evolveSprite;
			BtnNameText.text = Language_manager.get_value(Define.string_type.Tip, "evolve");
			evolve_state = true;
			Miaobian.effectColor = Miaobian2_color;
			ButtonImg.gameObject.SetActive(true);
			ExpIconObj.SetActive(false);
			ExpText.gameObject.SetActive(false);
			GodAddText.gameObject.SetActive(false);
			GoldIconObj.SetActive(false);
			TenAddBtn.SetActive(false);
			Mask.SetActive(false);
			evolve_state = true;
		}
		else
		{
			upgrade_cost = Base_Data.creature[hero.type].level_data[hero.level + 1].upgrade_cost;
			ExpText.text = Common.convert_int_to_string(upgrade_cost.exp);
			ButtonImg.sprite = upSprite;
			BtnNameText.text = Language_manager.get_value(Define.string_type.Tip, "lv_up");
			Miaobian.effectColor = Miaobian1_color;
			evolve_state = false;
			ButtonImg.gameObject.SetActive(true);
			ExpIconObj.SetActive(true);
			ExpText.gameObject.SetActive(true);
			GodAddText.gameObject.SetActive(true);
			GoldIconObj.SetActive(true);
			AttackAddText.gameObject.SetActive(true);
			Mask.SetActive(false);
			refresh_require();
			refresh_attribute();
		}
		init_state = true;
	}

	/// <summary>
	/// Ignored while a server request is pending, since has_call_back is false until the callback
	/// or timeout resets it.
	/// </summary>
	private void up_click(GameObject go)
	{
		if (!Define.has_call_back)
		{
			return;
		}
		if (evolve_state)
		{
			if (hero.type == Define.FARMAER_ID)
			{
				// The farmer type has its own evolve menu; both menus are told to return to the
				// upgrade menu.
				FarmerEvolve_menu_manager farmerEvolve_menu_manager = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<FarmerEvolve_menu_manager>(Define.UI_submenu.FarmerEvolve_menu);
				farmerEvolve_menu_manager.init(hero);
				farmerEvolve_menu_manager.set_toMenuType(Define.UI_submenu.Hero_Upgrade_Menu);
			}
			else
			{
				Hero_evolve_manager hero_evolve_manager = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Hero_evolve_manager>(Define.UI_submenu.Hero_Evolve_Menu);
				hero_evolve_manager.init(hero);
				hero_evolve_manager.set_toMenuType(Define.UI_submenu.Hero_Upgrade_Menu);
			}
		}
		else if (!Mask.activeSelf)
		{
			// Mask is visible only when gold or exp falls short, so this also blocks unaffordable
			// clicks.
			apply_hero_lv_up_one();
		}
	}

	/// <summary>
	/// Checks funds on the client, then sends action 1010 with Count 1 and closes the has_call_back
	/// gate until the reply.
	/// </summary>
	private void apply_hero_lv_up_one()
	{
		if (!Define.has_call_back)
		{
			return;
		}
		if (Game_Data.tribe.gold - upgrade_cost.gold < 0 || Game_Data.tribe.exp - upgrade_cost.exp < 0)
		{
			return;
		}
		ActionParam actionParam = new ActionParam();
		actionParam["HeroId"] = hero.dictionary_index;
		actionParam["Count"] = 1;
		NetWriter.SetUrl(GameSetting.GameHttpUrl);
		Net.Instance.Send(1010, accept_and_upgrade_hero_callback, actionParam);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	/// <summary>
	/// Same request as the single level-up, but Count is the batch size from refresh_ten_ui; a size
	/// of 0 sends nothing.
	/// </summary>
	private void apply_hero_lv_up_ten()
	{
		if (!Define.has_call_back)
		{
			return;
		}
		if (ten_add_level == 0)
		{
			return;
		}
		if (Game_Data.tribe.gold - ten_glod_cost < 0 || Game_Data.tribe.exp - ten_glory_cost < 0)
		{
			return;
		}
		ActionParam actionParam = new ActionParam();
		actionParam["HeroId"] = hero.dictionary_index;
		actionParam["Count"] = ten_add_level;
		NetWriter.SetUrl(GameSetting.GameHttpUrl);
		Net.Instance.Send(1010, accept_and_ten_upgrade_hero_callback, actionParam);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	private void ten_add_click(GameObject go)
	{
		if (Define.has_call_back)
		{
			if (!ten_able)
			{
				return;
			}
			apply_hero_lv_up_ten();
		}
	}

	public void setManager(Hero_upgrade_manager m)
	{
		manager = m;
	}

	/// <summary>
	/// MSG carries the new skill-point total; the difference is shown as a tip, e.g. 3 held and MSG
	/// 5 shows a gain of 2.
	/// </summary>
	public void accept_and_upgrade_hero_callback(ActionResult actionResult = null)
	{
		int skill_point = int.Parse(actionResult["MSG"].ToString());
		int skill_point_gain = skill_point - Game_Data.tribe.skillpoint;
		Game_Data.tribe.skillpoint = skill_point;
		if (skill_point_gain != 0)
		{
			Common.tip(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Tip, "hero_get_skill_point", skill_point_gain.ToString()));
		}
		// upgrade_cost still holds the price of the level just bought, so this must run before
		// refresh_attribute reloads it.
		Game_Data.tribe.gold -= upgrade_cost.gold;
		Game_Data.tribe.exp -= upgrade_cost.exp;
		Define.UI_Root_mngr.refresh_date();
		// Attack is sampled before and after the level increase so the manager receives only the
		// delta.
		int attack_before = Common.get_attack_count(hero);
		hero.level++;
		levelText.text = "Lv." + hero.level;
		Game_Data.save_daliytask(Define.DaliyTaskType.kHeroLvUp, 1);
		int attack_after = Common.get_attack_count(hero);
		AttackText.text = attack_after.ToString();
		manager.add_attack(attack_after - attack_before);
		// refresh_attribute runs first so refresh_require colors the new next-level cost, not the
		// old one.
		refresh_attribute();
		refresh_require();
		manager.refresh_elements(hero.dictionary_index);
		if (hero.level >= Base_Data.creature[hero.type].max_level)
		{
			TenAddBtn.SetActive(false);
		}
		else
		{
			refresh_ten_ui();
		}
		play_up_effect(1);
		Audio_manager.Ins().play_hero_lvup_sound();
		// Reopens the request gate and stops the timeout started in apply_hero_lv_up_one.
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
	}

	/// <summary>
	/// Same flow as the single callback, but it deducts the batch sums and raises the level by
	/// ten_add_level.
	/// </summary>
	public void accept_and_ten_upgrade_hero_callback(ActionResult actionResult = null)
	{
		int skill_point = int.Parse(actionResult["MSG"].ToString());
		int skill_point_gain = skill_point - Game_Data.tribe.skillpoint;
		Game_Data.tribe.skillpoint = skill_point;
		if (skill_point_gain != 0)
		{
			Common.tip(Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Tip, "hero_get_skill_point", skill_point_gain.ToString()));
		}
		Game_Data.tribe.gold -= ten_glod_cost;
		Game_Data.tribe.exp -= ten_glory_cost;
		Define.UI_Root_mngr.refresh_date();
		int attack_before = Common.get_attack_count(hero);
		// Captured before refresh_ten_ui recomputes ten_add_level, so the popup shows the levels
		// actually gained.
		int added_level = ten_add_level;
		hero.level += ten_add_level;
		levelText.text = "Lv." + hero.level;
		// The daily task is credited with 1 however many levels the batch added.
		Game_Data.save_daliytask(Define.DaliyTaskType.kHeroLvUp, 1);
		int attack_after = Common.get_attack_count(hero);
		AttackText.text = attack_after.ToString();
		manager.add_attack(attack_after - attack_before);
		refresh_attribute();
		refresh_require();
		manager.refresh_elements(hero.dictionary_index);
		if (hero.level >= Base_Data.creature[hero.type].max_level)
		{
			ten_able = false;
			TenAddBtn.SetActive(false);
		}
		else
		{
			refresh_ten_ui();
		}
		play_up_effect(added_level);
		Audio_manager.Ins().play_hero_lvup_sound();
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
	}

	/// <summary>
	/// Applies ten_add_level levels locally without changing gold, exp or skill points, then
	/// refreshes like the batch callback.
	/// </summary>
	private void tutoral_callback()
	{
		int attack_before = Common.get_attack_count(hero);
		int added_level = ten_add_level;
		hero.level += ten_add_level;
		levelText.text = "Lv." + hero.level;
		int attack_after = Common.get_attack_count(hero);
		AttackText.text = attack_after.ToString();
		manager.add_attack(attack_after - attack_before);
		refresh_attribute();
		refresh_require();
		manager.refresh_elements(hero.dictionary_index);
		if (hero.level >= Base_Data.creature[hero.type].max_level)
		{
			TenAddBtn.SetActive(false);
		}
		else
		{
			refresh_ten_ui();
		}
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
		play_up_effect(added_level);
		Audio_manager.Ins().play_hero_lvup_sound();
	}

	/// <summary>
	/// Recolors both cost labels against current tribe gold and exp.
	/// </summary>
	private void refresh_require()
	{
		if (upgrade_cost != null)
		{
			// can_afford stays true only if both gold and exp cover the next level; a shortfall shows
			// that number in red.
			bool can_afford = true;
			if (Game_Data.tribe.gold >= upgrade_cost.gold)
			{
				GodAddText.text = Common.convert_int_to_string(upgrade_cost.gold);
			}
			else
			{
				GodAddText.text = "<color=" + Define.UI_color_str_red + ">" + Common.convert_int_to_string(upgrade_cost.gold) + "</color>";
				can_afford = false;
			}
			if (Game_Data.tribe.exp >= upgrade_cost.exp)
			{
				ExpText.text = Common.convert_int_to_string(upgrade_cost.exp);
			}
			else
			{
				ExpText.text = "<color=" + Define.UI_color_str_red + ">" + Common.convert_int_to_string(upgrade_cost.exp) + "</color>";
				can_afford = false;
			}
			// The affordability Mask applies only in level-up mode; evolve mode and a maxed rank
			// 4+ hero hide both Mask and batch button.
			if (!evolve_state && (Base_Data.creature[hero.type].rank < 4 || hero.level < Base_Data.creature[hero.type].max_level))
			{
				if (!can_afford)
				{
					TenAddBtn.SetActive(false);
				}
				Mask.SetActive(!can_afford);
			}
			else
			{
				TenAddBtn.SetActive(false);
				Mask.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Re-derives the mode after a level change without touching Mask, which refresh_require sets
	/// afterwards.
	/// </summary>
	private void refresh_attribute()
	{
		if (Base_Data.creature[hero.type].rank >= 4)
		{
			if (hero.level >= Base_Data.creature[hero.type].max_level)
			{
				evolve_state = false;
				ButtonImg.gameObject.SetActive(false);
				TenAddBtn.SetActive(false);
				// upgrade_cost keeps its previous value here, so refresh_require then takes its
				// else branch and hides Mask and the batch button.
				return;
			}
			upgrade_cost = Base_Data.creature[hero.type].level_data[hero.level + 1].upgrade_cost;
			ExpText.text = Common.convert_int_to_string(upgrade_cost.exp);
			ButtonImg.sprite = upSprite;
			BtnNameText.text = Language_manager.get_value(Define.string_type.Tip, "lv_up");
			evolve_state = false;
			Miaobian.effectColor = Miaobian1_color;
			ButtonImg.gameObject.SetActive(true);
			ExpIconObj.SetActive(true);
			ExpText.gameObject.SetActive(true);
			GodAddText.gameObject.SetActive(true);
			GoldIconObj.SetActive(true);
		}
		else if (hero.level >= Base_Data.creature[hero.type].max_level)
		{
			// Advances the tutorial each time this branch runs.
			TutoralManager.getInstance().Next(Define.Tutoral_Type.StartBattleTutoral);
			ButtonImg.sprite = evolveSprite;
			BtnNameText.text = Language_manager.get_value(Define.string_type.Tip, "evolve");
			evolve_state = true;
			Miaobian.effectColor = Miaobian2_color;
			ButtonImg.gameObject.SetActive(true);
			ExpIconObj.SetActive(false);
			ExpText.gameObject.SetActive(false);
			GodAddText.gameObject.SetActive(false);
			GoldIconObj.SetActive(false);
			TenAddBtn.SetActive(false);
		}
		else
		{
			upgrade_cost = Base_Data.creature[hero.type].level_data[hero.level + 1].upgrade_cost;
			ExpText.text = Common.convert_int_to_string(upgrade_cost.exp);
			ButtonImg.sprite = upSprite;
			BtnNameText.text = Language_manager.get_value(Define.string_type.Tip, "lv_up");
			Miaobian.effectColor = Miaobian1_color;
			evolve_state = false;
			ButtonImg.gameObject.SetActive(true);
			ExpIconObj.SetActive(true);
			ExpText.gameObject.SetActive(true);
			GodAddText.gameObject.SetActive(true);
			GoldIconObj.SetActive(true);
			AttackAddText.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// DOKill stops any running fade and a 0.01 s fade snaps everything back to full alpha.
	/// CancelInvoke restarts the one-second delay before the button fades again.
	/// </summary>
	private void ten_add_btn_out()
	{
		if (!evolve_state)
		{
			TenAddBtn.SetActive(true);
			ten_out_state = true;
			Image[] images = TenAddBtn.transform.GetComponentsInChildren<Image>();
			Text[] texts = TenAddBtn.transform.GetComponentsInChildren<Text>();
			for (int i = 0; i < images.Length; i++)
			{
				Image image = images[i];
				image.DOKill();
				image.DOFade(1f, 0.01f);
			}
			for (int j = 0; j < texts.Length; j++)
			{
				Text text = texts[j];
				text.DOKill();
				text.DOFade(1f, 0.01f);
			}
			CancelInvoke("ten_add_btn_in");
			Invoke("ten_add_btn_in", 1f);
		}
	}

	/// <summary>
	/// Fades over one second; each Image's OnComplete calls fade_in_complete, which hides the
	/// button.
	/// </summary>
	private void ten_add_btn_in()
	{
		Image[] images = TenAddBtn.transform.GetComponentsInChildren<Image>();
		Text[] texts = TenAddBtn.transform.GetComponentsInChildren<Text>();
		for (int i = 0; i < images.Length; i++)
		{
			Image image = images[i];
			image.DOKill();
			image.DOFade(0f, 1f).OnComplete(fade_in_complete);
		}
		for (int j = 0; j < texts.Length; j++)
		{
			Text text = texts[j];
			text.DOKill();
			text.DOFade(0f, 1f);
		}
	}

	/// <summary>
	/// Works out how many levels, up to ten, current gold and exp can buy in one request.
	/// </summary>
	private void refresh_ten_ui()
	{
		ten_able = false;
		if (hero.level >= Base_Data.creature[hero.type].max_level)
		{
			TenAddBtn.SetActive(false);
			return;
		}
		TenAddText.text = string.Empty;
		TenExpAddText.text = string.Empty;
		TenGoldAddText.text = string.Empty;
		ten_add_level = 0;
		ten_glod_cost = 0;
		ten_glory_cost = 0;
		// Caps the batch at max level, e.g. level 45 with max 50 gives 5.
		if (hero.level + 10 <= Base_Data.creature[hero.type].max_level)
		{
			ten_add_level = 10;
		}
		else
		{
			ten_add_level = Base_Data.creature[hero.type].max_level - hero.level;
		}
		int gold_levels = 0;
		int exp_levels = 0;
		// Running gold sum: gold_levels becomes the last level whose total cost is still covered. With
		// gold 250 and costs 100, 100, 100 the totals are 100, 200, 300, so gold_levels is 2.
		for (int i = 1; i <= ten_add_level; i++)
		{
			Resource_Cost level_cost = Base_Data.creature[hero.type].level_data[hero.level + i].upgrade_cost;
			ten_glod_cost += level_cost.gold;
			if (Game_Data.tribe.gold >= ten_glod_cost)
			{
				gold_levels = i;
				continue;
			}
			break;
		}
		for (int j = 1; j <= ten_add_level; j++)
		{
			Resource_Cost level_cost = Base_Data.creature[hero.type].level_data[hero.level + j].upgrade_cost;
			ten_glory_cost += level_cost.exp;
			if (Game_Data.tribe.exp >= ten_glory_cost)
			{
				exp_levels = j;
				continue;
			}
			break;
		}
		// Both resources must cover the batch, e.g. gold covers 4 levels and exp 2, so the batch
		// is 2.
		ten_add_level = Mathf.Min(gold_levels, exp_levels);
		ten_glod_cost = 0;
		ten_glory_cost = 0;
		// Sums are rebuilt for the chosen count because the loops above may have added one
		// unaffordable level.
		for (int k = 1; k <= ten_add_level; k++)
		{
			Resource_Cost level_cost = Base_Data.creature[hero.type].level_data[hero.level + k].upgrade_cost;
			ten_glod_cost += level_cost.gold;
			ten_glory_cost += level_cost.exp;
		}
		// Hides the batch button when nothing is affordable or either summed cost is zero.
		if (ten_glod_cost == 0 || ten_glory_cost == 0 || ten_add_level == 0)
		{
			TenAddBtn.SetActive(false);
			ten_able = false;
			return;
		}
		TenAddText.text = "+" + ten_add_level;
		TenExpAddText.text = Common.convert_int_to_string(ten_glory_cost);
		TenGoldAddText.text = Common.convert_int_to_string(ten_glod_cost);
		ten_add_btn_out();
		ten_able = true;
	}

	private void fade_in_complete()
	{
		TenAddBtn.SetActive(false);
		ten_out_state = false;
	}

	/// <summary>
	/// Resets the shown flag whenever the row is re-enabled.
	/// </summary>
	private void OnEnable()
	{
		ten_out_state = false;
	}

	/// <summary>
	/// Re-checks affordability for callers outside the row, skipped in evolve mode.
	/// </summary>
	public void refresh()
	{
		if (!evolve_state)
		{
			refresh_require();
		}
	}

	/// <summary>
	/// Spawns the upgrade animation at EffectParent's origin, then spawns the number popup straight
	/// away rather than when the animation ends.
	/// </summary>
	private void play_up_effect(int add_level)
	{
		temp_add_level = add_level;
		if (UpgreadEffect == null)
		{
			UpgreadEffect = Resources.Load("Prefabs/UI/Effect/UpgeradAnim") as GameObject;
		}
		GameObject effect_obj = UnityEngine.Object.Instantiate(UpgreadEffect);
		UpgeradEffectAnim effect_anim = effect_obj.GetComponent<UpgeradEffectAnim>();
		effect_obj.transform.SetParent(EffectParent);
		effect_obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		effect_anim.Play();
		up_effect_end();
	}

	private void up_effect_end()
	{
		if (UIEffectNum == null)
		{
			UIEffectNum = (Resources.Load("Prefabs/UI/Effect/UIEffectNum") as GameObject);
		}
		GameObject num_obj = UnityEngine.Object.Instantiate(UIEffectNum);
		UIEffectNumAnim num_anim = num_obj.GetComponent<UIEffectNumAnim>();
		num_obj.transform.SetParent(NumAnimParent);
		// Popup text is "+" followed by the level count, e.g. "+3".
		num_anim.init("+" + temp_add_level);
	}

	private void mask_click(GameObject go)
	{
		Common.tip(Language_manager.get_value(Define.string_type.Tip, "gold_or_exp_nomach"));
	}
}
