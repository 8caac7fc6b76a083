/*
 * The overload that takes a class and index fills the cell with the sprite for that table entry's
 * icon index (via Preload) and the warehouse amount from Game_Data; the overload without arguments
 * blanks it with the item_blank sprite. Callers read the cell back through the getters, checking
 * is_element_blank first, because blanking keeps the last class and index.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the item grid (prefab "Prefabs/UI/item_element"): a material, item or totem with
/// its icon and the amount in stock, or a blank cell.
/// </summary>
public class Scroll_list_element_Item : MonoBehaviour
{
	public Image icon_img;
	public Text count_text;

	/// <summary>
	/// A new cell counts as blank until it is first filled.
	/// </summary>
	private bool is_blank = true;
	private Define.Item_class item_class;
	private int item_index;

	public void set_and_refresh_element(Define.Item_class _item_class, int index)
	{
		is_blank = false;
		item_class = _item_class;
		item_index = index;
		// A class other than these three leaves the icon and count as they were, yet the cell no
		// longer counts as blank.
		switch (item_class)
		{
			case Define.Item_class.Materials:
				icon_img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_MATERIAL, Base_Data.material[index].icon_index);
				count_text.text = Game_Data.warehouse_stock.materials[index].ToString();
				break;
			case Define.Item_class.Use_Items:
				icon_img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_ITEM, Base_Data.item[index].icon_index);
				count_text.text = Game_Data.warehouse_stock.items[index].ToString();
				break;
			case Define.Item_class.Totems:
				icon_img.sprite = Preload.getInstance().getIconSpriteByIndext(Define.IconType.ICON_TOTEM, Base_Data.totem[index].icon_index);
				count_text.text = Game_Data.warehouse_stock.totems[index].ToString();
				break;
		}
	}

	// 空格子
	public void set_and_refresh_element()
	{
		is_blank = true;
		icon_img.sprite = Preload.getInstance().get_item_ui_element_sprite("item_blank");
		count_text.text = string.Empty;
	}

	public bool is_element_blank()
	{
		return is_blank;
	}

	public Define.Item_class get_item_class()
	{
		return item_class;
	}

	public int get_item_index()
	{
		return item_index;
	}
}
