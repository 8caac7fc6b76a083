/// <summary>
/// An owned god: its type, which is a Base_Data.god key, and its level.
/// </summary>
public class God
{
	public int type;
	public int level;
}
