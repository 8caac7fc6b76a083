/// <summary>
/// The tribe's name, a level starting at 1, and its resource counts.
/// </summary>
public class Tribe
{
	public string name;
	public int level = 1;
	public int gold;
	public int exp;
	public int faith;
	public int diamond;
	// 繁荣度
	public int boom;
	public int skillpoint;
}
