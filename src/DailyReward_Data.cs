/// <summary>
/// Holds one daily reward's index, its count, and its canget and rewarded flags.
/// </summary>
public class DailyReward_Data
{
	public int index;
	public int count;
	public bool canget;
	public bool rewarded;
}
