using System.Collections.Generic;

/// <summary>
/// The warehouse: amounts held by table id, and the "new" flags that light the red dots.
/// </summary>
public class Stock
{
	public Stock_List<int> materials = new Stock_List<int>();
	public Stock_List<int> fishes = new Stock_List<int>();
	public Stock_List<int> totems = new Stock_List<int>();
	public Stock_List<bool> totem_is_new = new Stock_List<bool>();
	public Dictionary<int, int> items = new Dictionary<int, int>();
	public Dictionary<int, bool> item_is_new = new Dictionary<int, bool>();
}
