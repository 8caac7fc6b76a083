/*
 * Fills one exchange entry from an item pack: the cost title, amount and icon. It wires the claim
 * button to the caller's handler and the icon click to an info popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class score_element : MonoBehaviour
{
	public int id;

	public Text title;

	public Text amount;

	public Image icon;

	public GameObject btn;

	public Info_value info;

	/// <summary>
	/// Sets id and both button handlers before choosing the icon.
	/// </summary>
	public void init(int index, Item_Pack item, int cost, MyButton.VoidDelegate get_method)
	{
		id = index;
		MyButton.Get(btn).onClick = get_method;
		Common.setButtonEventListener(btn);
		title.text = Language_manager.get_value_with_inserted_parameter_value(Define.string_type.Ui, "ui_exchange_cost", cost.ToString());
		amount.text = item.amount.ToString();
		// Stores the pack's class and type on info, where the shown code keeps no other copy.
		info.class_index = item.class_index;
		info.type_index = item.type_index;
		MyButton.Get(icon.gameObject).onClick = show_item_info;
		Common.setButtonEventListener(icon.gameObject);
		// Class 1 picks a fixed resource sprite by type 1 to 5. Classes 2 to 5 look up icon_index
		// in the material, item, totem or fish tables. Class 6 uses the four-star sprite. Any
		// other class or class-1 type leaves the sprite unchanged.
		switch (item.class_index)
		{
		case 1:
			switch (item.type_index)
			{
			case 1:
				icon.sprite = Preload.getInstance().GoldSprite;
				break;
			case 2:
				icon.sprite = Preload.getInstance().ExpSprite;
				break;
			case 3:
				icon.sprite = Preload.getInstance().DiamondSprite;
				break;
			case 4:
				icon.sprite = Preload.getInstance().FaithSprite;
				break;
			case 5:
				icon.sprite = Preload.getInstance().TribeBoomSprite;
				break;
			}
			break;
		case 2:
		{
			int icon_index = Base_Data.material[item.type_index].icon_index;
			icon.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, icon_index);
			break;
		}
		case 3:
		{
			int icon_index = Base_Data.item[item.type_index].icon_index;
			icon.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM, icon_index);
			break;
		}
		case 4:
		{
			int icon_index = Base_Data.totem[item.type_index].icon_index;
			icon.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM, icon_index);
			break;
		}
		case 5:
		{
			int icon_index = Base_Data.fish[item.type_index].icon_index;
			icon.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, icon_index);
			break;
		}
		case 6:
			icon.sprite = Preload.getInstance().four_star_icon;
			break;
		}
	}

	public void show_item_info(GameObject go)
	{
		// Passes the clicked icon and false to the root UI manager's info popup.
		Define.UI_Root_mngr.show_info(go, false);
	}
}
