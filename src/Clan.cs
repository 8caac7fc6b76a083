/// <summary>
/// Holds one clan's name, leader, description, level, member counts, logo index and join flag.
/// </summary>
public class Clan
{
	public string clan_name;
	public string clan_leader_name;
	public string clan_des;
	public int clan_level;
	public int clan_member_count;
	public int clan_member_limit;
	public int clan_logo_index;
	public bool clan_free_join;
}
