/*
 * Shows a daily login reward list, one row per entry in Game_Data.qiri_reward, and claims the
 * current day through request 1116. Progress is held in Game_Data.activity_login_day (days already
 * claimed) and activity_can_login_today. The response updates these directly instead of redrawing
 * through init, then grants the day's rewards and an optional hero described by the server.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class denglu_manager : MonoBehaviour {
	public RectTransform container_trans;
	GameObject element;
	List<activity_item_small> element_list = new List<activity_item_small>();

	public void init() {
		int amount = Game_Data.qiri_reward.Count;
		if(element_list.Count<amount) {
			// Row height is 128 here, with the same 4-unit trim; 7 rows give 892.
			container_trans.sizeDelta = new Vector2(380,128*amount-4);
			foreach(activity_item_small item in element_list) {
				Destroy(item.gameObject);
			}
			element_list.Clear();
			if(element==null)
				element = Resources.Load("Prefabs/UI/activity_element_small") as GameObject;
			for(int i=0;i<amount;i++) {
				GameObject tmp = Instantiate(element);
				tmp.transform.SetParent(container_trans);
				element_list.Add(tmp.GetComponent<activity_item_small>());
			}
		}

		for(int i=0;i<amount;i++) {
			// Day numbers shown are 1-based, so row 0 reads as day 1.
			string title = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Activity,"qiridenglu",(i+1).ToString());
			bool has_reward = false;
			bool can_reward = false;
			// Days before the counter are claimed. Only the day equal to the counter is claimable,
			// and only while today's claim is still open.
			if(i<Game_Data.activity_login_day) {
				has_reward = true;
			}
			if(Game_Data.activity_can_login_today && i==Game_Data.activity_login_day) {
				can_reward = true;
			}
			element_list[i].init(i,title,Game_Data.qiri_reward[i],has_reward,can_reward,btn_click);
		}
	}

	/// <summary>
	/// Sends no parameters: the server decides which day is claimed, and the row tapped does not
	/// matter.
	/// </summary>
	void btn_click(GameObject go) {
		if(!Define.has_call_back)
			return;

		Define.has_call_back = false;
		ActionParam param = new ActionParam();
		NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream);
		Net.Instance.Send(1116, reward_callback, param);
		TimeOutManager.getInstance().start_timer();
	}

	void reward_callback(ActionResult result) {
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
		// Marks the row at the old counter value, then advances it. Claiming at counter 0 updates
		// row 0 and leaves the counter at 1.
		element_list[Game_Data.activity_login_day].get_reward();
		Game_Data.activity_login_day++;
		Game_Data.activity_can_login_today = false;
		string hero_str = result["NEWHERO"].ToString();
		add_reward(hero_str);
	}

	void add_reward(string hero_str) {
		if(GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWideA ||
			GameSetting.CHANNEL_TYPE==Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE==Define.Channel_Type.kHeroEN ||
			GameSetting.CHANNEL_TYPE==Define.Channel_Type.kRALTAFEN) {
			// The counter has already moved on, so the claimed day is counter − 1; the switch
			// below uses the new value, so case 1 is the first day.
			Game_Data.add_reward(Game_Data.qiri_reward[Game_Data.activity_login_day-1]);
		}
		else {
			switch(Game_Data.activity_login_day) {
			case 1:
				Define.UI_Root_mngr.add_diamond(20);
				Define.UI_Root_mngr.add_gold(1000);
				Game_Data.add_new_item(11, 2);
				break;
			case 2:
				Define.UI_Root_mngr.add_diamond(30);
				Define.UI_Root_mngr.add_gold(2000);
				Game_Data.add_new_fish(38, 1);
				break;
			case 3:
				Define.UI_Root_mngr.add_diamond(40);
				Define.UI_Root_mngr.add_gold(3000);
				Game_Data.add_new_item(2, 10);
				break;
			case 4:
				Define.UI_Root_mngr.add_diamond(50);
				Define.UI_Root_mngr.add_gold(5000);
				Game_Data.add_new_item(3, 2);
				break;
			case 5:
				Define.UI_Root_mngr.add_diamond(80);
				Define.UI_Root_mngr.add_gold(8000);
				Game_Data.add_new_item(13, 3);
				Game_Data.add_new_item(18, 1);
				break;
			case 6:
				Define.UI_Root_mngr.add_diamond(100);
				Define.UI_Root_mngr.add_gold(10000);
				Game_Data.add_new_item(16, 2);
				Game_Data.add_new_item(509, 1);
				break;
			case 7:
				Define.UI_Root_mngr.add_diamond(150);
				Game_Data.add_new_material(26, 1);
				Game_Data.add_new_item(6, 3);
				break;
			}
		}
		// An empty NEWHERO string means no hero. Otherwise the underscore-separated fields are id,
		// name, path and five talent ids, with zero talents skipped, so at least eight fields are
		// needed.
		if(hero_str.Length>0) {
			string[] heros = hero_str.Split('_');
			int id = int.Parse(heros[0]);
			int path = int.Parse(heros[2]);
			Game_Data.add_new_hero(id, path, 1);
			// The hero is looked up by id after add_new_hero, so its name and talents are set on
			// the stored entry.
			Hero new_hero = Game_Data.heroes[id];
			new_hero.name = heros[1];
			for(int i=3;i<8;i++) {
				int talent_id = int.Parse(heros[i]);
				if(talent_id>0)
					new_hero.talents.Add(talent_id);
			}
		}
		string tip = Language_manager.get_value(Define.string_type.Tip, "get_reward");
		Common.tip(tip);
	}
}
