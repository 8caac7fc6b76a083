/// <summary>
/// An amount of one thing: class_index is a Define.Item_Category, type_index the id within it.
/// </summary>
public class Item_Pack
{
	public int class_index;
	public int type_index;
	public int amount;
}
