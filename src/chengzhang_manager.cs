/*
 * Runs a paid reward track of 27 level-gated slots. init redraws the claim buttons and "got"
 * markers from saved progress, buy_plan starts the purchase, and btn_click asks the server to
 * grant one slot. The slots form two interleaved tracks, one per main_id value. Each track is
 * claimed strictly in order and counted by its own Game_Data progress field. Define.has_call_back
 * acts as a shared busy flag: btn_click and the test purchase clear it when they send a request,
 * and their response handlers set it back, so taps made while waiting are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class chengzhang_manager : Icon_container {
	/// <summary>
	/// Performs the real purchase for non-test channels and calls back the handler assigned in
	/// buy_plan.
	/// </summary>
	public Activity_purchase purchase_mngr;
	public GameObject buy_btn;
	public GameObject has_buy;
	/// <summary>
	/// Claim buttons indexed by slot (0–26), parallel to get_list and to the three arrays below.
	/// </summary>
	public List<GameObject> btn_list;
	public List<GameObject> get_list;
	/// <summary>
	/// Slot of the last tapped button, kept between btn_click and the response handler so the
	/// response knows which track and reward to apply.
	/// </summary>
	int click_index;

	/// <summary>
	/// Minimum Game_Data.tribe.level for each slot; values rise with the slot index, so a lower
	/// slot never needs a higher level.
	/// </summary>
	int[] condition = new int[]{3,5,10,15,20,25,30,31,32,33,34,35,36,37,38,39,40,41,42,43,44,45,46,47,48,49,50};
	/// <summary>
	/// Track of each slot, sent to the server as ID; the value 2 advances chengzhang_last_reward_id
	/// and any other value advances chengzhang_last_reward_id2.
	/// </summary>
	int[] main_id = new int[]{2,2,2,4,2,4,2,4,4,4,4,4,4,4,4,4,2,4,4,4,4,2,4,4,4,4,2};
	/// <summary>
	/// 1-based position of the slot within its track, sent as SubID; for example slot 4 is the
	/// fourth entry of track 2.
	/// </summary>
	int[] sub_id = new int[]{1,2,3,1,4,2,5,3,4,5,6,7,8,9,10,11,6,12,13,14,15,7,16,17,18,19,8};
	/// <summary>
	/// Slots of track 2 in claim order; position i here is compared with chengzhang_last_reward_id.
	/// </summary>
	int[] index_list2 = new int[]{0,1,2,4,6,16,21,26};
	/// <summary>
	/// Slots of track 4 in claim order; position i here is compared with
	/// chengzhang_last_reward_id2.
	/// </summary>
	int[] index_list4 = new int[]{3,5,7,8,9,10,11,12,13,14,15,17,18,19,20,22,23,24,25};

	public List<Text> diamond_amount_list = new List<Text>();

	/// <summary>
	/// Rebuilds the whole panel from Game_Data, so it is called again after every purchase or claim
	/// rather than patching single buttons.
	/// </summary>
	public void init() {
		for(int i=0;i<btn_list.Count;i++) {
			MyButton.Get(btn_list[i]).onClick = btn_click;
			Common.setButtonEventListener(btn_list[i]);
		}
		buy_btn.SetActive(!Game_Data.has_growth_plan);
		has_buy.SetActive(Game_Data.has_growth_plan);
		if(Game_Data.has_growth_plan) {
			for(int i=0;i<index_list2.Length;i++) {
				int j = index_list2[i];
				MyButton.Get(btn_list[j]).onClick = btn_click;
				Common.setButtonEventListener(btn_list[j]);
				// A track position counts as claimed when the progress counter has reached it;
				// with chengzhang_last_reward_id at 2, slots 0, 1 and 2 show their "got" marker.
				if(Game_Data.chengzhang_last_reward_id>=i) {
					btn_list[j].SetActive(false);
					get_list[j].SetActive(true);
				}
				else {
					// Buttons start hidden here; at most one is re-enabled below, so the player
					// can only claim the next slot.
					btn_list[j].SetActive(false);
					get_list[j].SetActive(false);
				}
			}
			for(int i=0;i<index_list4.Length;i++) {
				int j = index_list4[i];
				MyButton.Get(btn_list[j]).onClick = btn_click;
				Common.setButtonEventListener(btn_list[j]);
				if(Game_Data.chengzhang_last_reward_id2>=i) {
					btn_list[j].SetActive(false);
					get_list[j].SetActive(true);
				}
				else {
					btn_list[j].SetActive(false);
					get_list[j].SetActive(false);
				}
			}
			// Finds the next unclaimed slot on each track; -1 means that track is finished.
			int will_show = -1;
			int will_show_down = -1;
			int tmp_id = Game_Data.chengzhang_last_reward_id + 1;
			if(tmp_id<index_list2.Length)
				will_show = index_list2[tmp_id];
			tmp_id = Game_Data.chengzhang_last_reward_id2 + 1;
			if(tmp_id<index_list4.Length)
				will_show_down = index_list4[tmp_id];
			// Keeps the lower slot of the two candidates, or the only one left. Example: progress
			// 2 and 0 give candidates 4 and 5, so slot 4 is chosen.
			if(will_show>=0 || will_show_down>=0) {
				if((will_show_down<will_show && will_show_down>=0) || will_show<0)
					will_show = will_show_down;
			}
			// The chosen slot becomes tappable only when the tribe level meets its condition; slot
			// 4 needs level 20.
			if(will_show>=0 && condition[will_show]<=Game_Data.tribe.level) {
				btn_list[will_show].SetActive(true);
			}
		}
		else {
			// Without the plan, nothing can be claimed and no slot is marked as got.
			foreach(GameObject go in btn_list) {
				go.SetActive(false);
			}
			foreach(GameObject go in get_list) {
				go.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Starts the plan purchase; ignored while another request is pending.
	/// </summary>
	public void buy_plan() {
		if(!Define.has_call_back)
			return;
		// The test channel skips the store: it sends request 1200 with ID 10 and treats any
		// response as a successful buy.
		if(GameSetting.CHANNEL_TYPE==Define.Channel_Type.kTest) {
			Define.has_call_back = false;
			ActionParam param = new ActionParam();
			param["ID"] = 10;
			NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream);
			Net.Instance.Send(1200, test_buy, param);
			TimeOutManager.getInstance().start_timer();
		}
		else if(GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWideA) {
			// These channels credit 98 to leiji_finished_count instead of 50, so they need their
			// own success handler.
			purchase_mngr.success_call_back = zaldevex_buy_plan_callback;
			purchase_mngr.apply_buy_activity(9);
		}
		else {
			purchase_mngr.success_call_back = buy_plan_callback;
			purchase_mngr.apply_buy_activity(9);
		}
	}

	/// <summary>
	/// Releases the busy flag and stops the timeout before granting the plan, so the redraw in init
	/// sees the request as finished.
	/// </summary>
	void test_buy(ActionResult r) {
		Define.has_call_back = true;
		TimeOutManager.getInstance().stop_timer();
		buy_plan_callback();
	}

	/// <summary>
	/// Marks the plan as owned and bumps the shared activity counters, then redraws so the claim
	/// buttons appear.
	/// </summary>
	void buy_plan_callback() {
		Game_Data.has_growth_plan = true;
		Game_Data.fuli_finished_count++;
		Game_Data.leiji_finished_count += 50;
		init();
	}

	void zaldevex_buy_plan_callback() {
		Game_Data.has_growth_plan = true;
		Game_Data.fuli_finished_count++;
		Game_Data.leiji_finished_count += 98;
		init();

        // In this mode, a broadcast message built from the fixed tag string is sent as well.
        if (Define.is_horse_mode)
        {
            string tag = "成长计划";
            string tips = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Tip, "pmd_buyyueka_tip", tag);
            GameStatsManager.getInstance().SendPmdSmg(tips);
        }
	}

	/// <summary>
	/// Resolves which slot was tapped and sends request 1121 for it. If the object is not in
	/// btn_list, click_index keeps its previous value.
	/// </summary>
	void btn_click(GameObject go) {
		if(!Define.has_call_back)
			return;
		for(int i=0;i<btn_list.Count;i++) {
			if(go==btn_list[i]) {
				click_index = i;
				break;
			}
		}

		Define.has_call_back = false;
		ActionParam param = new ActionParam();
		Debug.Log(main_id[click_index]+" "+sub_id[click_index]);
		// For slot 4 this sends ID 2 and SubID 4; for slot 3 it sends ID 4 and SubID 1.
		param["ID"] = main_id[click_index];
		param["SubID"] = sub_id[click_index];
		NetWriter.SetUrl(GameSetting.GameHttpUrl,ResponseContentType.Stream);
		Net.Instance.Send(1121, reward_callback, param);
		TimeOutManager.getInstance().start_timer();
	}

	/// <summary>
	/// Runs on the claim response without inspecting its contents.
	/// </summary>
	void reward_callback(ActionResult result) {
		Define.has_call_back = true;
		// Advances only the track of the claimed slot; init then moves the visible button on to
		// the next slot.
		if(main_id[click_index]==2)
			Game_Data.chengzhang_last_reward_id++;
		else
			Game_Data.chengzhang_last_reward_id2++;
		// init must follow the progress increment, or the claimed slot's button would stay
		// visible.
		init();
		add_reward();
		TimeOutManager.getInstance().stop_timer();
	}

	/// <summary>
	/// Grants the claimed slot's rewards locally, chosen by click_index, from a table that depends
	/// on the channel.
	/// </summary>
	void add_reward() {
		if(GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWide || GameSetting.CHANNEL_TYPE==Define.Channel_Type.kWideA ||
			GameSetting.CHANNEL_TYPE==Define.Channel_Type.kHeroCN || GameSetting.CHANNEL_TYPE==Define.Channel_Type.kHeroEN ||
			GameSetting.CHANNEL_TYPE==Define.Channel_Type.kRALTAFEN) {
			// On these channels every slot gives fixed diamonds, items, fish or materials.
			switch(click_index) {
			case 0:
				Define.UI_Root_mngr.add_diamond(300);
				Game_Data.add_new_item(18, 1);
				break;
			case 1:
				Define.UI_Root_mngr.add_diamond(500);
				Game_Data.add_new_item(18, 1);
				break;
			case 2:
				Define.UI_Root_mngr.add_diamond(300);
				Game_Data.add_new_item(18, 1);
				break;
			case 3:
				Define.UI_Root_mngr.add_diamond(400);
				Game_Data.add_new_item(19, 1);
				break;
			case 4:
				Define.UI_Root_mngr.add_diamond(500);
				Game_Data.add_new_item(19, 1);
				break;
			case 5:
				Define.UI_Root_mngr.add_diamond(500);
				Game_Data.add_new_item(19, 1);
				break;
			case 6:
				Define.UI_Root_mngr.add_diamond(1000);
				Game_Data.add_new_item(19, 1);
				break;
			case 7:
				Game_Data.add_new_fish(4, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 8:
				Game_Data.add_new_material(14, 1);
				Game_Data.add_new_material(10, 1);
				break;
			case 9:
				Game_Data.add_new_fish(9, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 10:
				Game_Data.add_new_material(14, 1);
				Game_Data.add_new_material(10, 1);
				break;
			case 11:
				Define.UI_Root_mngr.add_diamond(1000);
				Game_Data.add_new_material(21, 1);
				break;
			case 12:
				Game_Data.add_new_fish(19, 1);
				Game_Data.add_new_item(14, 1);
				break;
			case 13:
				Game_Data.add_new_material(14, 1);
				Game_Data.add_new_material(10, 1);
				break;
			case 14:
				Game_Data.add_new_fish(14, 1);
				Game_Data.add_new_item(10, 1);
				break;
			case 15:
				Game_Data.add_new_material(14, 1);
				Game_Data.add_new_material(10, 1);
				break;
			case 16:
				Define.UI_Root_mngr.add_diamond(1000);
				Game_Data.add_new_item(14, 1);
				break;
			case 17:
				Game_Data.add_new_fish(24, 1);
				Game_Data.add_new_material(21, 1);
				break;
			case 18:
				Game_Data.add_new_fish(29, 1);
				Game_Data.add_new_item(509, 1);
				break;
			case 19:
				Game_Data.add_new_fish(34, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 20:
				Game_Data.add_new_fish(36, 1);
				Game_Data.add_new_item(508, 1);
				break;
			case 21:
				Define.UI_Root_mngr.add_diamond(1000);
				Game_Data.add_new_item(10, 1);
				break;
			case 22:
				Game_Data.add_new_fish(37, 1);
				Game_Data.add_new_item(508, 1);
				break;
			case 23:
				Game_Data.add_new_fish(39, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 24:
				Game_Data.add_new_fish(38, 1);
				Game_Data.add_new_item(509, 1);
				break;
			case 25:
				Game_Data.add_new_fish(45, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 26:
				Define.UI_Root_mngr.add_diamond(1250);
				Game_Data.add_new_item(14, 1);
				break;
			}
		}
		else {
			// On other channels, slots 0–6, 16 and 26 take their diamond amounts from
			// Define.growing_diamond_list, in that order (slot 16 uses entry 7, slot 26 uses entry
			// 8).
			switch(click_index) {
			case 0:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[0]);
				break;
			case 1:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[1]);
				break;
			case 2:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[2]);
				break;
			case 3:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[3]);
				break;
			case 4:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[4]);
				break;
			case 5:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[5]);
				break;
			case 6:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[6]);
				break;
			case 7:
				Game_Data.add_new_fish(4, 1);
				break;
			case 8:
				Game_Data.add_new_material(14, 1);
				Game_Data.add_new_material(10, 1);
				break;
			case 9:
				Game_Data.add_new_fish(9, 1);
				break;
			case 10:
				Game_Data.add_new_material(14, 1);
				Game_Data.add_new_material(10, 1);
				break;
			case 11:
				Game_Data.add_new_fish(19, 1);
				break;
			case 12:
				Game_Data.add_new_material(14, 1);
				Game_Data.add_new_material(10, 1);
				break;
			case 13:
				Game_Data.add_new_fish(14, 1);
				break;
			case 14:
				Game_Data.add_new_material(14, 1);
				Game_Data.add_new_material(10, 1);
				break;
			case 15:
				Game_Data.add_new_fish(29, 1);
				break;
			case 16:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[7]);
				break;
			case 17:
				Game_Data.add_new_fish(24, 1);
				Game_Data.add_new_material(21, 1);
				break;
			case 18:
				Game_Data.add_new_fish(44, 1);
				Game_Data.add_new_item(509, 1);
				break;
			case 19:
				Game_Data.add_new_fish(34, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 20:
				Game_Data.add_new_fish(36, 1);
				Game_Data.add_new_item(508, 1);
				break;
			case 21:
				Game_Data.add_new_fish(38, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 22:
				Game_Data.add_new_fish(37, 1);
				Game_Data.add_new_item(509, 1);
				break;
			case 23:
				Game_Data.add_new_fish(39, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 24:
				Game_Data.add_new_fish(42, 1);
				Game_Data.add_new_item(509, 1);
				break;
			case 25:
				Game_Data.add_new_fish(45, 1);
				Game_Data.add_new_item(19, 1);
				break;
			case 26:
				Define.UI_Root_mngr.add_diamond(Define.growing_diamond_list[8]);
				break;
			}
		}
		// The confirmation tip is shown on every claim, whatever the channel.
		string tip = Language_manager.get_value(Define.string_type.Tip, "get_reward");
		Common.tip(tip);
	}
}
