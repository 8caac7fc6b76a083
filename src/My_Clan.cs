/*
 * The player's clan as plain state: name, level, description, leader, member limit, join rule,
 * logo and contribution, plus member and application lists that start empty.
 */
using System.Collections.Generic;

public class My_Clan
{
	// empty when the player has no clan
	public string clan_name = string.Empty;
	public int clan_level;
	public string appling_clan_name;
	public bool can_contribute_gold;
	public int apply_count_red_dot;
	public string clan_des;
	public int member_limit;
	public string clan_leader_name;
	public bool can_join_freely;
	public int logo_index;
	public int contribution;
	public List<Clan_Member> member_list = new List<Clan_Member>();
	public List<Clan_Apply> apply_list = new List<Clan_Apply>();
}
