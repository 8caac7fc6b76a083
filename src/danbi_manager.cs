/*
 * Lists one reward row per entry in Game_Data.danbi_reward, shows each as claimed, claimable or
 * locked, and claims a row by sending its condition value to the server. btn_click stores the row
 * index, the response marks it claimed, init redraws and add_reward grants the items.
 * Define.has_call_back blocks new taps until the response arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class danbi_manager : MonoBehaviour {
	public RectTransform container_trans;
	/// <summary>
	/// Row prefab, loaded from Resources on first need and then reused.
	/// </summary>
	GameObject element;
	List<activity_item_small> element_list = new List<activity_item_small>();
	int click_index;

	public void init() {
		int amount = Game_Data.danbi_reward.Count;
		// Rows are rebuilt only when there are too few. If the count shrinks, the extra rows
		// remain and only the first amount rows are refreshed.
		if(element_list.Count<amount) {
			// The container height grows by 120 per row, less a 4-unit gap; 5 rows give 596.
			container_trans.sizeDelta = new Vector2(380,120*amount-4);
			foreach(activity_item_small item in element_list) {
				Destroy(item.gameObject);
			}
			element_list.Clear();
			if(element==null)
				element = Resources.Load("Prefabs/UI/activity_element_large") as GameObject;
			for(int i=0;i<amount;i++) {
				GameObject tmp = Instantiate(element);
				tmp.transform.SetParent(container_trans);
				element_list.Add(tmp.GetComponent<activity_item_small>());
			}
		}

		for(int i=0;i<amount;i++) {
			string title = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity,"danbichongzhi",Game_Data.danbi_condition[i].ToString());
			bool has_reward = false;
			bool can_reward = false;
			// A claimed row is never also claimable, even if danbi_can_reward is still set.
			if(Game_Data.danbi_has_reward[i]) {
				has_reward = true;
			}
			else if(Game_Data.danbi_can_reward[i]) {
				can_reward = true;
			}
			element_list[i].init(i,title,Game_Data.danbi_reward[i],has_reward,can_reward,btn_click);
		}
	}

	void btn_click(GameObject go) {
		if(!Define.has_call_back)
			return;
		// The tapped object must be a direct child of its row, because the row index is read from
		// the parent's activity_item_small.
		click_index = go.transform.parent.GetComponent<activity_item_small>().element_index;
		int given_amount = Game_Data.danbi_condition[click_index];

		Define.has_call_back = false;
		ActionParam param = new ActionParam();
		// The server identifies the reward by its condition amount, not by the row index.
		param["Count"] = given_amount;
		NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream);
		Net.Instance.Send(1122, reward_callback, param);
		TimeOutManager.getInstance().start_timer();
	}

	void reward_callback(ActionResult result) {
		// Marks the row claimed before redrawing, so init shows it as taken.
		Game_Data.danbi_has_reward[click_index] = true;
		init();
		add_reward();
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
	}

	void add_reward() {
		if(GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWideA ||
			GameSetting.CHANNEL_TYPE==Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE==Define.Channel_Type.kHeroEN ||
			GameSetting.CHANNEL_TYPE==Define.Channel_Type.kRALTAFEN) {
			// These channels grant the reward list received for the row; the other channels use
			// the fixed table below, and rows past index 5 give nothing but the tip.
			Game_Data.add_reward(Game_Data.danbi_reward[click_index]);
		}
		else {
			switch(click_index) {
			case 0:
				Define.UI_Root_mngr.add_gold(10000);
				break;
			case 1:
				Define.UI_Root_mngr.add_gold(50000);
				break;
			case 2:
				Define.UI_Root_mngr.add_gold(100000);
				Game_Data.add_new_item(6, 1);
				break;
			case 3:
				Game_Data.add_new_item(15, 5);
				Game_Data.add_new_item(6, 5);
				break;
			case 4:
				Game_Data.add_new_item(15, 10);
				Game_Data.add_new_item(6, 10);
				break;
			case 5:
				Game_Data.add_new_item(15, 15);
				Game_Data.add_new_item(6, 20);
				break;
			}
		}
		string tip = Language_manager.get_value(Define.string_type.Tip, "get_reward");
		Common.tip(tip);
	}
}
