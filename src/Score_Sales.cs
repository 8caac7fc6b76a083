/*
 * A score-shop sale: its id, its cost and its item packs, starting empty.
 */
using System.Collections.Generic;

public class Score_Sales
{
	public int id;
	public int cost;
	public List<Item_Pack> item = new List<Item_Pack>();
}
