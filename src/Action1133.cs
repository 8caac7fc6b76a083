/*
 * Rebuilds Game_Data.clan_list from the reply to request 1133, clearing it first and then adding
 * one Clan per record in the order received. Each record holds name, level, leader, member count
 * and limit, icon index, description and a join flag.
 */
using UnityEngine;

public class Action1133 : GameAction
{
	private ActionResult actionResult;
	public Action1133()
		: base(1133)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
        Game_Data.clan_list.Clear();
        int clan_count = reader.getInt();
        for (int i = 0; i < clan_count; i++)
        {
            Clan clan = new Clan();
            reader.recordBegin();
            string name = reader.readString();
            int level = reader.getInt();
            string leaderName = reader.readString();
            int memberCount = reader.getInt();
            int memberLimit = reader.getInt();
            int iconIndex = reader.getInt();
            string des = reader.readString();
            int freeJoinInt = reader.getInt();
            reader.recordEnd();
            clan.clan_name = name;
            clan.clan_level = level;
            clan.clan_leader_name = leaderName;
            clan.clan_member_count = memberCount;
            clan.clan_member_limit = memberLimit;
            clan.clan_logo_index = iconIndex;
            clan.clan_des = des;
            // The flag is inverted: 0 from the server means free join, and any other value means
            // joining is not free.
            clan.clan_free_join = (freeJoinInt ==0);
            Game_Data.clan_list.Add(clan);
        }
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
