public class Clan_Apply
{
	public string name;
	public int level;
	// an icon index held as text
	public string avatar;
}
