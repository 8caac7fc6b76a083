using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's buy popup: the goods, their price, and a confirm button that closes it and runs
/// sure_callback when the tribe can pay the price (cost type 1 is gold, any other diamonds).
/// </summary>
public class Shop_popomenu_manager : MonoBehaviour
{
	public Text name_text;
	public Image icon_img;
	public Text des_text;
	public Image cost_img;
	public Text cost_text;
	public System.Action sure_callback;
	int cost_type;
	int cost;

	public void init(string name, Sprite icon, string des, Sprite cost_icon, int cost_type, int cost)
	{
		name_text.text = name;
		icon_img.sprite = icon;
		des_text.text = des;
		cost_img.sprite = cost_icon;
		cost_text.text = Common.convert_int_to_string(cost);
		this.cost_type = cost_type;
		this.cost = cost;
	}

	public void sure()
	{
		Define.UI_Root_mngr.close_popmenu();
		if ((cost_type == 1 ? Game_Data.tribe.gold : Game_Data.tribe.diamond) < cost) {
			Common.tip(Language_manager.get_value(Define.string_type.Tip, cost_type == 1 ? "notenough_gold" : "notenough_diamond"));
			return;
		}
		if (sure_callback != null) {
			sure_callback();
		}
	}
}
