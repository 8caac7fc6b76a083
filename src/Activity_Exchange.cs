/// <summary>
/// A festival exchange: pay the conditions, get the rewards.
/// </summary>
public class Activity_Exchange
{
	public int activity_index;
	public int activity_sub_id;
	public Item_Pack conditions = new Item_Pack();
	public Item_Pack rewards = new Item_Pack();
}
