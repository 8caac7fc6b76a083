/*
 * Runs a panel where a hero eats fish from the warehouse. OnEnable rebuilds a grid of fish cells
 * through the fill_grid coroutine, fish_item_click selects a cell and previews each attribute
 * change, and Fish_Use_OnClick sends request 1056, whose reply applies the feeding through
 * use_fish. Every cell lives in empty_list, and cells holding stock are also indexed by fish id in
 * fish_list, which selection and removal depend on. hero must be set through init before a fish is
 * used, and Define.has_call_back blocks clicks while a request is pending.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using BestHTTP;

public class EatFish_menu_manager : MonoBehaviour {

	//the rect of mask_rect an the height of grid_rect
	public RectTransform mask_rect;
	/// <summary>
	/// Its height is set from the row count in change_grid_size, and its position is compared
	/// against mask_rect to toggle the arrow.
	/// </summary>
	public RectTransform grid_rect;
	public GameObject left_arrow;			//ScrollRect左侧箭头
	public GameObject right_arrow;			//ScrollRect右侧箭头
	public GameObject ItemSelect;			//当前选中的特效
	public GameObject btnUseMask;			//使用按钮Mask
	public Text NameText;					//英雄姓名
	public Text hero_eatefishText;			//吃饭次数

	/// <summary>
	/// The prefab is loaded lazily on the first blank cell and then reused.
	/// </summary>
	private GameObject fish_element;
	public List<Text> attribute_value_txt_list = new List<Text>();
	public List<Text> attribute_add_value_txt_list = new List<Text>();


	//需要的是索引和物体，当物体点击了displayitem对应上索引来显示
	Dictionary<int, GameObject>  fish_list = new  Dictionary<int, GameObject>();
	/// <summary>
	/// Every grid cell, filled or blank, in display order. fish_list values point into these same
	/// objects.
	/// </summary>
	List<GameObject> empty_list = new List<GameObject>();
    /// <summary>
    /// Ids of fish with stock above 0 and quality above 1, in sort order.
    /// </summary>
    List<int> index_list = new List<int>();

	private GameObject current_fish_obj;
	private Fish_item current_fish_item;
	private Hero     hero;

	private void Awake()
	{
		//set loop animation
		btnUseMask.SetActive(true);
		// The highlight pulses forever between its scale and 0.9 over 0.36 seconds.
		ItemSelect.transform.DOScale(0.9f,0.36f).SetLoops(-1,LoopType.Yoyo);
	}

	public void init(Hero _hero)
	{
		//set the hero's infortion
		hero        = _hero;
		NameText.text = hero.name;
		hero_eatefishText.text = _hero.eatefish_count + "/" + _hero.limt_eate_count;
		Dictionary<Define.Attribute_type, int> hero_attributes = hero.get_hero_attribute_with_bouns();

		// Text i gets the attribute whose enum value is i, so the enum values must run from 0 to
		// Count-1 and the text list must be at least that long.
		for (int i = 0; i < hero_attributes.Count; ++i)
			attribute_value_txt_list[i].text = hero_attributes[(Define.Attribute_type)i].ToString();

		if (fish_list.Count != 0)
		{
			fish_item_click(fish_list.Values.First());
		}
	}

	//需要添加空物体将格子填满
	IEnumerator fill_grid()
	{
		index_list.Clear();
		fish_list.Clear();

        // Sort indexes 1 to fishes_count-1 are scanned and mapped to fish ids.
        for (int i = 1; i < Define.fishes_count; ++i)
		{
            int fish_index = Base_Data.get_fish_index_by_sort_index(i);

            if (Game_Data.warehouse_stock.fishes[fish_index] > 0 && Base_Data.fish[fish_index].quality > 1)
				index_list.Add(fish_index);
		}
		
		
		int fish_count = index_list.Count;
		// Rows are the ceiling of fish_count/4, with at least 4 rows, and each row holds 4 cells.
		// For example, 9 fish give 3 rows, raised to 4, for 16 cells; 21 fish give 6 rows and 24
		// cells.
		int count = (fish_count + 3) / 4 < 4 ? 4 : (fish_count + 3) / 4;
		change_grid_size(count);

        int index = 0;

		bool need_size_reduce = false;

		for (int i = 0; i < count * 4; ++i)
		{
            // Cells 0 to 10 are built in the same frame StartCoroutine is called, and each later
            // cell waits one frame.
            if (i > 10)//协程分步创建
                yield return null;

            // Cells are added until the grid has count*4 of them. Extra cells from an earlier,
            // larger grid set need_size_reduce and are trimmed below.
            if (empty_list.Count < (count * 4))
			{
				add_empty_fish_inContaner();
			}
			else
			{
				need_size_reduce = true;
			}

			// Every existing cell is reset to blank before fish are placed, so stale ids and
			// counts from a previous fill are cleared.
			if (i < empty_list.Count)
			{
				Fish_item item = empty_list[i].GetComponent<Fish_item>();
				item.Id = -1;
				item.countText.enabled = false;
				item.img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, 0);
				MyButton.Get(empty_list[i]).onClick = null;
				Common.setButtonEventListener(empty_list[i]);
				Common.log("");
			}
            
            // index rises together with i, because index_list already holds only stocked fish, so
            // fish i lands in cell i.
            if (i < fish_count && Game_Data.warehouse_stock.fishes[index_list[i]] > 0)
			{                
                add_fish_inContaner(index_list[i],index);
                index++;
				
			}
		}
		
		if(need_size_reduce)
		{
			// Walking backwards means each removal never shifts a cell that has not been checked
			// yet.
			for (int i = empty_list.Count - 1; i >= 0; --i)
			{
				if(i >= count * 4)
				{
                    Destroy(empty_list[i]);
                    empty_list.Remove(empty_list[i]);
				}
			}
		}

		yield return 0;
	}


	public void fish_item_click(GameObject go)
	{
		if (!Define.has_call_back)
			return;
		current_fish_item = go.GetComponent<Fish_item>();
		current_fish_obj  = go;

		ItemSelect.SetActive(true);
		btnUseMask.SetActive(false);
		ItemSelect.transform.parent = go.transform;
		ItemSelect.transform.localPosition = new Vector3(0,0,0);

		// Without a hero only the highlight moves, and the attribute preview is skipped.
		if (hero == null)
			return;

		Dictionary<Define.Attribute_type, int> fish_attributes = Base_Data.fish[current_fish_item.Id].attribute_bouns;
		Dictionary<Define.Attribute_type, int> hero_attributes = hero.get_hero_attribute_with_bouns();
		
		for (int i = 0; i < 8; ++i)
		{
			attribute_value_txt_list[i].text = hero_attributes[(Define.Attribute_type)i].ToString();
			int attribute_added_value = fish_attributes[(Define.Attribute_type)i];

			if(attribute_added_value == 0)
			{
				attribute_add_value_txt_list[i].enabled = false;
			}
			else
			{
				attribute_add_value_txt_list[i].enabled = true;
				// A positive change shows in green with a plus sign, a negative one shows its own
				// minus sign, and zero hides the label.
				if(attribute_added_value > 0)
				{
					attribute_add_value_txt_list[i].text = "<color=#00ff00ff>+" + attribute_added_value + "</color>";
				}
				else
				{
					attribute_add_value_txt_list[i].text = attribute_added_value.ToString();
				}
			}
		}
	}

	//在此函数给出拖动时向上和向下箭头的隐藏和显示
	public void scroll_rect_value_changed()
	{
		right_arrow.SetActive(true);
		
		// The arrow hides once the grid's y passes half the overflow. For example, a grid of 384
		// in a mask of 300 hides it above 42.
		if (grid_rect.localPosition.y > (grid_rect.rect.height - mask_rect.rect.height) / 2)
		{
			right_arrow.SetActive(false);
		}
	}

	/// <summary>
	/// 此函数要保证在HeroInfo菜单栏关闭的时候出发
	/// </summary>
	public void back()
	{
		if (!Define.has_call_back)
			return;

		Define.UI_Root_mngr.switch_to_submenu(Define.UI_submenu.Hero_Information_Menu);
	}
	
	//Turn sure rect,count=show
	private void change_grid_size(int count)
	{
        // Each row takes 88 plus 8 spacing, so 4 rows give 384. The y formula offsets the grid by
        // half the height difference, minus 5.
        grid_rect.sizeDelta = new Vector2(400f, 88 * count + 8 * count);
		grid_rect.localPosition = new Vector2(12f, (mask_rect.rect.height - grid_rect.rect.height) / 2 - 5);
	}

    private void OnEnable()
    {
        for (int i = 0; i < 8; ++i)
        {
            attribute_add_value_txt_list[i].enabled = false;
        }
		btnUseMask.SetActive(true);

        // Because the first eleven cells are built synchronously, fish_list can already hold
        // entries when the check below runs.
        StartCoroutine(fill_grid());
        scroll_rect_value_changed();
        if (fish_list.Count != 0)
        {
            fish_item_click(fish_list.Values.First());
        }
    }

	/// <summary>
	/// 使用物品后调整一系列数据
	/// </summary>
	/// <param name="use_count"></param>
	public void use_fish(int use_count)
	{
		// The eat count always rises by one, the fish's bonuses are added into
		// hero.attribute_bouns, and stock drops by use_count on both the cell and the warehouse.
		hero.eatefish_count++;
		hero_eatefishText.text = hero.eatefish_count + "/" + hero.limt_eate_count;

		Dictionary<Define.Attribute_type, int> fish_attributes = Base_Data.fish[current_fish_item.Id].attribute_bouns;
		Dictionary<Define.Attribute_type, int> hero_attributes = hero.attribute_bouns;
		
		for (int i = 0; i < 8; ++i)
			hero_attributes[(Define.Attribute_type)i] += fish_attributes[(Define.Attribute_type)i];

		current_fish_item.count -= use_count;
		current_fish_item.countText.text = current_fish_item.count.ToString();
		Game_Data.warehouse_stock.fishes[current_fish_item.Id] -= use_count;

		btnUseMask.SetActive(true);

		if (Game_Data.warehouse_stock.fishes[current_fish_item.Id] <= 0)
		{
			fish_list.Remove(current_fish_item.Id);
            // The highlight is moved out from under the cell first, so it is not destroyed along
            // with it.
            ItemSelect.transform.parent = mask_rect.transform;
            ItemSelect.SetActive(false);
			empty_list.Remove(current_fish_obj);
			Destroy(current_fish_obj);
			current_fish_obj.SetActive(false);	
			// A fresh blank cell is appended to replace the destroyed one and keep the cell count.
			add_empty_fish_inContaner();

			if (fish_list.Count != 0)
			{
				fish_item_click(fish_list.Values.First());
				
			}
		}
		else
		{
			fish_item_click(current_fish_item.gameObject);
		}
	}

	public void Fish_Use_OnClick()
    {
        // The feeding cap is checked before anything is sent, so a capped hero never reaches the
        // server.
        if (hero.eatefish_count >= hero.limt_eate_count)
        {
            Common.tip(Language_manager.get_value(Define.string_type.Tip, "disable_eat_fish"));
        }
        else
        {
            apply_to_eate_fishs();
        }
    }

	//*** 向服务器请求↓
	private void apply_to_eate_fishs()
	{
		if(!Define.has_call_back)
			return;
		ActionParam actionParam = new ActionParam();
		actionParam["ID"] = current_fish_item.Id;
		actionParam["HeroId"] = hero.dictionary_index;
		
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
		Net.Instance.Send(1056, EatFishCallback, actionParam);
		// The flag is cleared only after sending, and EatFishCallback sets it back.
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	private void EatFishCallback(ActionResult actionResult)
	{
        // This must come before use_fish, because the fish_item_click calls inside it return early
        // while has_call_back is false.
        Define.has_call_back = true;
        use_fish(1);

        //每日任务
        Game_Data.save_daliytask(Define.DaliyTaskType.kHeroEateFish, 1);
        Game_Data.save_foevertask(Define.ForEverTaskType.kEateFish, 1);


		TimeOutManager.getInstance().stop_timer();
        Common.tip(Language_manager.get_value(Define.string_type.Tip, "eate_fish_tip"));
	}

	//*** 添加显示格子后的填补
	private void add_empty_fish_inContaner()
	{
		if (fish_element == null)
			fish_element = Resources.Load("Prefabs/UI/fish_element") as GameObject;
		GameObject element = Instantiate(fish_element);
		// A new blank cell is parented under the grid and appended to the end of empty_list, so it
		// appears last.
		element.transform.parent = grid_rect.transform;
		Fish_item info = element.GetComponent<Fish_item>();
		info.Id                	  =	-1;
		info.countText.enabled 	  = false;
		empty_list.Add(element);
	}

	//*** 初始填补show格子
	public void add_fish_inContaner(int fish_id, int index)
	{
		GameObject element = null;
		if (empty_list.Count != 0)
		{
			// The cell at this index is reused, so empty_list must already reach past index, as
			// fill_grid ensures.
			element = empty_list[index];
		}
		element.transform.parent = grid_rect.transform;

		Fish_item info = element.GetComponent<Fish_item>();
		info.Id = fish_id;

		info.count = Game_Data.warehouse_stock.fishes[fish_id];
		info.countText.text = info.count.ToString();
		info.countText.enabled = true;

        Fish_Data fish = Base_Data.fish[fish_id];
        info.img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, fish.icon_index);

        MyButton.Get(element).onClick = fish_item_click;
		Common.setButtonEventListener(element);
		// Dictionary.Add throws on a repeated id, and fill_grid clears fish_list first, so ids
		// stay unique within a rebuild.
		fish_list.Add(fish_id, element);
	}

	private void refresh_elemets()
    {
        // Cells below fish_list.Count copy id and sprite from the fish_list entry keyed by i, and
        // the rest become blank with icon 0.
        for (int i = 0; i < empty_list.Count; ++i)
        {
            GameObject go = empty_list[i];
            Fish_item item = go.GetComponent<Fish_item>();
            if(i < fish_list.Count)
            {
                GameObject fish = fish_list[i];
                Fish_item fish_item = fish.GetComponent<Fish_item>();

                item.Id = fish_item.Id;
                item.count = Game_Data.warehouse_stock.fishes[item.Id];
                item.countText.text = item.count.ToString();
                item.countText.enabled = true;
                item.img.sprite = fish_item.img.sprite;
            }
            else
            {
                item.Id = -1;
                item.countText.enabled = false;
                item.img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, 0);
            }
        }
    }
}
