/*
 * Fills the item detail popup that show_info opens. The switch on the item class picks the icon,
 * the table's name key and the stock count, and the language table then turns that key into the
 * name and the description.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The details of one warehouse entry (a material, item or totem): icon, name, description and,
/// when show_count is set, the amount in stock.
/// </summary>
public class Warehouse_item_popmenu : MonoBehaviour
{
	public Image icon_img;
	public Text name_text;
	public Text des_text;
	public Text count_text;

	public void init(Define.Item_class item_class, int index, bool show_count)
	{
		string name_key = string.Empty;
		int count = 0;
		// An item class outside these three cases leaves the icon as it was and the count at 0.
		switch (item_class)
		{
			case Define.Item_class.Materials:
				// The index must be valid both in the Base_Data table and in the matching stock
				// list.
				icon_img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, Base_Data.material[index].icon_index);
				name_key = Base_Data.material[index].name_key;
				count = Game_Data.warehouse_stock.materials[index];
				break;
			case Define.Item_class.Use_Items:
				icon_img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM, Base_Data.item[index].icon_index);
				name_key = Base_Data.item[index].name_key;
				count = Game_Data.warehouse_stock.items[index];
				break;
			case Define.Item_class.Totems:
				icon_img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM, Base_Data.totem[index].icon_index);
				name_key = Base_Data.totem[index].name_key;
				count = Game_Data.warehouse_stock.totems[index];
				break;
		}
		name_text.text = Language_manager.get_value(Define.string_type.Item, "name_" + name_key);
		des_text.text = Language_manager.get_value(Define.string_type.Item, "des_" + name_key);
		count_text.gameObject.SetActive(show_count);
		// The text is set even while hidden, so a stock of 12 shows "x12".
		count_text.text = "x" + count;
	}
}
