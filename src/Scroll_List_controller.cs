using UnityEngine;

/// <summary>
/// The scroll view of an item grid: sizes the grid for a number of entries in rows of
/// element_in_row cells, never fewer than one page, and says how many cells to fill.
/// </summary>
public class Scroll_List_controller : MonoBehaviour
{
	public int element_in_row = 4;
	public int row_in_one_page = 4;
	public float element_height = 96f;

	private int element_count;

	public void init(int count, GameObject grid_root, bool need_pop_out)
	{
		int row_count = (count + element_in_row - 1) / element_in_row;
		if (row_count < row_in_one_page)
		{
			row_count = row_in_one_page;
		}
		element_count = row_count * element_in_row;
		RectTransform grid_rect = grid_root.GetComponent<RectTransform>();
		grid_rect.sizeDelta = new Vector2(grid_rect.sizeDelta.x, row_count * element_height);
		// 回到第一行
		if (need_pop_out)
		{
			grid_rect.localPosition = new Vector3(grid_rect.localPosition.x, 0f, 0f);
		}
	}

	public int get_element_count()
	{
		return element_count;
	}

	public int get_element_in_one_page()
	{
		return element_in_row * row_in_one_page;
	}
}
