/*
 * Fills one reward row. init sets the title, wires the get button to the caller's method, and
 * shows one icon cell per Item_Pack up to icon_list.Count, hiding the rest. Each icon is chosen
 * from the pack's class and type index. Clicking an icon opens the info popup with the class and
 * type copied into info_list, and get_reward switches the row to its claimed look.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class activity_item_small : MonoBehaviour {

	public int element_index;

	public Text title_txt;
	public List<Image> icon_list;
	public List<Text> amount_list;
	public List<Info_value> info_list;

	public GameObject get_btn;
	public GameObject has_got_label;

	/// <summary>
	/// Each shown pack uses the same index in amount_list and info_list, so those lists need
	/// entries up to the last shown icon; packs beyond icon_list.Count are not shown.
	/// </summary>
	public void init(int index ,string title ,List<Item_Pack> ip ,bool has_got , bool can_get , MyButton.VoidDelegate get_method){
		element_index = index ;

		MyButton.Get (get_btn).onClick = get_method;
		Common.setButtonEventListener (get_btn);
		title_txt.text = title ;
		for (int i = 0 ; i < icon_list.Count ; i ++) {
			MyButton.Get (icon_list[i].gameObject).onClick = show_item_info;
			Common.setButtonEventListener(icon_list[i].gameObject);
			if(i < ip.Count){
				icon_list[i].gameObject.SetActive(true);
				info_list[i].class_index = ip[i].class_index ;
				info_list[i].type_index = ip[i].type_index ;
				amount_list[i].text = ip[i].amount + "" ;
				// Resource rewards get a fixed sprite by PrizeItemType. Material, item, totem and
				// fish rewards look up icon_index in Base_Data by type_index. An unmatched class
				// or resource type keeps whatever sprite the Image already had.
				switch(ip[i].class_index){
				case (int)Define.ActivityReward_Class.kResource :
					switch(ip[i].type_index){
					case (int)Define.PrizeItemType.kGold :
						icon_list[i].sprite = Preload.getInstance().GoldSprite ;
						break ;
					case (int)Define.PrizeItemType.kExp :
						icon_list[i].sprite = Preload.getInstance().ExpSprite;
						break ;
					case (int)Define.PrizeItemType.kDiamond :
						icon_list[i].sprite = Preload.getInstance().DiamondSprite ;
						break ;
					case (int)Define.PrizeItemType.kFaith :
						icon_list[i].sprite = Preload.getInstance().FaithSprite ;
						break ;
					case (int)Define.PrizeItemType.kTribeBoom :
						icon_list[i].sprite = Preload.getInstance().TribeBoomSprite ;
						break ;
					}
					break;
				case (int)Define.ActivityReward_Class.kMetarial :
					int metarial_index = Base_Data.material [ip [i].type_index].icon_index;
					icon_list [i].sprite = Preload.getInstance ().getIconSpriteByIndext (Define.IconType.ICON_MATERIAL , metarial_index);
					break ;
				case (int)Define.ActivityReward_Class.kItem :
					int item_index = Base_Data.item[ip[i].type_index].icon_index ;
					icon_list [i].sprite = Preload.getInstance ().getIconSpriteByIndext (Define.IconType.ICON_ITEM , item_index);
					break ;
				case (int)Define.ActivityReward_Class.kTotem :
					int totem_index = Base_Data.totem[ip[i].type_index].icon_index ;
					icon_list [i].sprite = Preload.getInstance ().getIconSpriteByIndext (Define.IconType.ICON_TOTEM , totem_index);
					break ;
				case (int)Define.ActivityReward_Class.kFish :
					int fish_index = Base_Data.fish[ip[i].type_index].icon_index ;
					icon_list [i].sprite = Preload.getInstance ().getIconSpriteByIndext (Define.IconType.ICON_FISH , fish_index);
					break ;
				case (int)Define.ActivityReward_Class.kHero :
                        // Hero rewards get one channel-dependent icon, whatever their type_index.
                        if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA)
                        {
                            icon_list[i].sprite = Preload.getInstance().small_villager_icon;
                        }
                        else
                        {
                            icon_list[i].sprite = Preload.getInstance().four_star_icon;
                        }
					break ;
				}
			}else{
				icon_list[i].gameObject.SetActive(false);
			}
		}
		
		// Claimed rows hide the button and show the label; otherwise the button appears only when
		// can_get is true.
		if (has_got) {
			get_btn.SetActive (false);
			has_got_label.SetActive (true);
		} else {
			get_btn.SetActive (can_get);
			has_got_label.SetActive (false);
		}
	}

	public void get_reward(){
		get_btn.SetActive (false);
		has_got_label.SetActive (true);
	}

	public void show_item_info (GameObject go)
	{
		Define.UI_Root_mngr.show_info (go);
	}
}
