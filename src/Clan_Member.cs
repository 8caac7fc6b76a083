/// <summary>
/// Holds one clan member's status, contribution, level, name and avatar text.
/// </summary>
public class Clan_Member
{
	public int status;
	public int contribution;
	public int level;
	public string name;
	public string avatar;
}
