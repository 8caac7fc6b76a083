using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One festival exchange row (prefab festival_element): the cost material and amount, the reward
/// and amount, how much of the cost material is owned, and the exchange button btn_obj, a direct
/// child of this object.
/// </summary>
public class festival_reward_item : MonoBehaviour
{
	public GameObject btn_obj;
	public Image cost_icon;
	public Text cost_txt;
	public Image reward_icon;
	public Text reward_txt;
	public Text owned_txt;

	public Activity_Exchange exchange;

	public void init(Activity_Exchange ex)
	{
		exchange = ex;
		cost_icon.sprite = get_icon(ex.conditions);
		cost_txt.text = ex.conditions.amount.ToString();
		reward_icon.sprite = get_icon(ex.rewards);
		reward_txt.text = ex.rewards.amount.ToString();
		refresh_amount();
	}

	public void refresh_amount()
	{
		owned_txt.text = Game_Data.warehouse_stock.materials[exchange.conditions.type_index].ToString();
	}

	// Classes as in Icon_container: 2 material, 3 item, 4 totem, 5 fish.
	Sprite get_icon(Item_Pack ip)
	{
		switch (ip.class_index)
		{
			case 2:
				return Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, Base_Data.material[ip.type_index].icon_index);
			case 3:
				return Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM, Base_Data.item[ip.type_index].icon_index);
			case 4:
				return Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM, Base_Data.totem[ip.type_index].icon_index);
			case 5:
				return Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_FISH, Base_Data.fish[ip.type_index].icon_index);
		}
		return null;
	}
}
