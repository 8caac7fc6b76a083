/*
 * Shows one mail from Game_Data.mail_date and lets the player claim its attachments or delete it.
 * init fills the texts, builds one reward cell per '|'-separated attachment entry, and shows
 * either the claim or the delete button. Claiming sends request 1053. Its callback credits every
 * attachment to Game_Data, sets state and chains into delete request 1052. That callback shows a
 * tip, removes the mail and goes back to the mail list. has_call_back stays false while requests
 * are out, so the guarded handlers ignore input until DeleteMailCallback restores it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Xinjian_menu_manager : MonoBehaviour {

	public RectTransform rect_trans;

	public Text title;
	public Text info;
	public Text sender;
	public Text time;

	public Transform reward_conter;
	public GameObject xinjian_reward_obj;

	public GameObject reward_obj;
	public GameObject delate_obj;

	private int id;
	/// <summary>
	/// Set true only after rewards are credited; it picks which tip DeleteMailCallback shows.
	/// </summary>
	private bool state;

	/// <summary>
	/// Reward cells built by init; the next init destroys them.
	/// </summary>
	private List<GameObject> item_list=new List<GameObject> ();
	
	/// <summary>
	/// The menu is reused for each opened mail, so the cells from the last mail are destroyed
	/// before new ones are built.
	/// </summary>
	public void init (int _id)
	{
		id=_id;
		
		Mail_Data data=Game_Data.mail_date [id];

		title.text=data.title;
		info.text=data.content;
		sender.text=data.sender;
		time.text=data.time.ToString ();
	
		state=false;

		for (int i=0; i<item_list.Count; i++) {
			Destroy (item_list [i]);		
		}
		item_list.Clear ();

		string attach=data.attach;
		Common.log(attach);
		// With no attachment only delete is offered, and no cells are built.
		if (attach.Equals(string.Empty)) {
			reward_obj.SetActive(false);
			delate_obj.SetActive(true);
			return;
		}else{
			reward_obj.SetActive(true);
			delate_obj.SetActive(false);
		}
		// Entries are split by '|' and their fields by '_', with the type first. For example
		// "0_500|3_12_2" gives a gold cell showing 500 and a totem cell for id 12 with count 2.
		string[] reward=attach.Split('|');
		int count=reward.Length;
		for (int i=0; i<count; i++) {
			GameObject item=Instantiate(xinjian_reward_obj)as GameObject;
			item.transform.SetParent(reward_conter);
			item_list.Add(item);
		}

		// Width is count cells of 88 plus 4-unit gaps, with a minimum of 400. Five entries give
		// 5*88+4*4=456, offset by (400-456)/2=-28. Up to four entries fit in 400 with offset 0.
		float contaner_width=Mathf.Max(400,count*88+(count-1)*4);
		rect_trans.sizeDelta=Common.set_v2(contaner_width,88);
		rect_trans.localPosition=Common.set_v3((400- contaner_width)/2,0);

		int index=0;
		for (int i=0; i<count; i++) {
			GameObject item_object=item_list[index];
			xinjianreward_item item_ui=item_object.GetComponent<xinjianreward_item>();
			Info_value item_type=item_object.GetComponent<Info_value>();

			MyButton.Get(item_object).onClick=show_item_info;
			Common.setButtonEventListener(item_object);

			string[] reward_fields=reward[i].Split('_');
			int type=int.Parse(reward_fields[0]);

			// Type codes are 0 gold, 1 diamond, 2 fish, 3 totem, 4 material and 5 item; fish and
			// the later types also carry an id and a count. The class and type pair on Info_value
			// feeds show_item_info. A type outside 0 to 5 leaves the cell as the prefab made it.
			switch(type){
			case 0:
				int gold=int.Parse(reward_fields[1]);
				item_ui.itemIcon.sprite=Preload.getInstance().GoldSprite;
				item_ui.countText.text=Common.convert_int_to_string(gold);
				item_type.class_index=1;
				item_type.type_index=1;
				break;
			case 1:
				int diamond=int.Parse(reward_fields[1]);
				item_ui.itemIcon.sprite=Preload.getInstance().DiamondSprite;
				item_ui.countText.text=Common.convert_int_to_string(diamond);
				item_type.class_index=1;
				item_type.type_index=3;
				break;
			case 2:
				int fishId=int.Parse(reward_fields[1]);
				int fishCount=int.Parse(reward_fields[2]);
				item_ui.itemIcon.sprite=Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, Base_Data.fish[fishId].icon_index);
				item_ui.countText.text=Common.convert_int_to_string(fishCount);
				item_type.class_index=5;
				item_type.type_index=fishId;
				break;
			case 3:
				int totemId=int.Parse(reward_fields[1]);
				int totemCount=int.Parse(reward_fields[2]);
				item_ui.itemIcon.sprite=Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM, Base_Data.totem[totemId].icon_index);
				item_ui.countText.text=Common.convert_int_to_string(totemCount);
				item_type.class_index=4;
				item_type.type_index=totemId;
				break;
			case 4:
				int metarialId=int.Parse(reward_fields[1]);
				int metarialCount=int.Parse(reward_fields[2]);
				item_ui.itemIcon.sprite=Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, Base_Data.material[metarialId].icon_index);
				item_ui.countText.text=Common.convert_int_to_string(metarialCount);
				item_type.class_index=2;
				item_type.type_index=metarialId;
				break;
			case 5:
				int itemId=int.Parse(reward_fields[1]);
				int itemCount=int.Parse(reward_fields[2]);
				item_ui.itemIcon.sprite=Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM, Base_Data.item[itemId].icon_index);
				item_ui.countText.text=Common.convert_int_to_string(itemCount);
				item_type.class_index=3;
				item_type.type_index=itemId;
				break;
			}
			index++;
		}
		
	}

	private void show_item_info(GameObject go)
	{
		Define.UI_Root_mngr.show_info (go);
	}

	public void back ()
	{
		if(!Define.has_call_back){
			return;
		}
		Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.Xinxiang_menu);
	}

	public void reward_click ()
	{
		apply_reward();
	}

	/// <summary>
	/// Sends request 1053 with the mail id and starts the timeout timer. Clearing has_call_back
	/// blocks other guarded clicks until the delete callback finishes.
	/// </summary>
	private void apply_reward(){
		if (!Define.has_call_back) {
			return ;
		}
		ActionParam ap = new ActionParam();
		ap["ID"] = id;
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);  // 游戏服务器的请求地址，返回类型为流
		Net.Instance.Send(1053, ReceiveMailRewardCallback, ap, true);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	/// <summary>
	/// Marks the mail claimed and parses the attachment the same way init does. Gold and diamond go
	/// to tribe, fish and materials to the warehouse arrays, and totems and items through the
	/// Game_Data helpers.
	/// </summary>
	private void ReceiveMailRewardCallback(ActionResult result){
		Mail_Data data=Game_Data.mail_date [id];
		data.isReward=true;
		string attach=data.attach;
		string[] reward=attach.Split('|');
		for (int i=0; i<reward.Length; i++) {
			string[] reward_fields=reward[i].Split('_');
			int type=int.Parse(reward_fields[0]);
			switch(type){
			case 0:
				int gold=int.Parse(reward_fields[1]);
				Game_Data.tribe.gold+=gold;
				break;
			case 1:
				int diamond=int.Parse(reward_fields[1]);
				Game_Data.tribe.diamond+=diamond;
				break;
			case 2:
				int fishId=int.Parse(reward_fields[1]);
				int fishCount=int.Parse(reward_fields[2]);
				Game_Data.warehouse_stock.fishes[fishId]+=fishCount;
				break;
			case 3:
				int totemId=int.Parse(reward_fields[1]);
				int totemCount=int.Parse(reward_fields[2]);
				Game_Data.add_new_totem(totemId,totemCount);
				break;
			case 4:
				int metarialId=int.Parse(reward_fields[1]);
				int metarialCount=int.Parse(reward_fields[2]);
				Game_Data.warehouse_stock.materials[metarialId]+=metarialCount;
				break;
			case 5:
				int itemId=int.Parse(reward_fields[1]);
				int itemCount=int.Parse(reward_fields[2]);
				Game_Data.add_new_item(itemId,itemCount);
				break;
			}
		}
		Define.UI_Root_mngr.refresh_date();
		state=true;
		// The timer is stopped here because apply_del_mail starts it again for the delete request.
		TimeOutManager.getInstance().stop_timer();
		apply_del_mail();
	}

	public void del_mail ()
	{
		if (!Define.has_call_back) {
			return;
		}
		apply_del_mail ();
	}

	/// <summary>
	/// Has no has_call_back check, so the reward callback can chain into it while the flag is still
	/// false.
	/// </summary>
	private void apply_del_mail(){
		ActionParam ap = new ActionParam();
		ap["ID"] = id;
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);  // 游戏服务器的请求地址，返回类型为流
		Net.Instance.Send(1052, DeleteMailCallback, ap, true);
		Define.has_call_back = false;
		TimeOutManager.getInstance().start_timer();
	}

	private void DeleteMailCallback(ActionResult actionResult){
		if (state) {
			Common.tip (Language_manager.get_value (Define.string_type.Tip, "mail_get_items_success"));
		} else {
			Common.tip (Language_manager.get_value (Define.string_type.Tip, "mail_delete_success"));
		}

		Game_Data.mail_date.Remove (id);

		// Must be restored before back(), which returns early while the flag is false.
		Define.has_call_back = true;

		TimeOutManager.getInstance ().stop_timer ();

		back ();
	}
}
