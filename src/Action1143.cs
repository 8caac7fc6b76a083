/*
 * Refreshes Game_Data.my_clan from the reply to request 1143, which takes no parameters. The
 * clan's header fields come first, in a fixed order that differs from the clan list reply,
 * followed by a counted list of member records. Header values overwrite the old ones, while the
 * member list is cleared and rebuilt in the order received.
 */
using UnityEngine;

public class Action1143 : GameAction
{
	private ActionResult actionResult;
	public Action1143()
		: base(1143)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
        string name = reader.readString();
        int level = reader.getInt();
        string des = reader.readString();
        int memberLimit = reader.getInt();
        string leader = reader.readString();
        int canjoin = reader.getInt();
        int iconIndex = reader.getInt();
        int contribution = reader.getInt();
		Game_Data.my_clan.clan_name = name;
		Game_Data.my_clan.clan_level = level;
		Game_Data.my_clan.clan_des = des;
		Game_Data.my_clan.member_limit = memberLimit;
		Game_Data.my_clan.clan_leader_name = leader;
        // A value of 0 means anyone may join freely, and any other value turns free joining off.
        Game_Data.my_clan.can_join_freely = (canjoin == 0);
		Game_Data.my_clan.logo_index = iconIndex;
		Game_Data.my_clan.contribution = contribution;

		Game_Data.my_clan.member_list.Clear();
        int count = reader.getInt();
        for (int i = 0; i < count; i++)
        {
            Clan_Member clan_member = new Clan_Member();
            reader.recordBegin();
            // Member fields arrive as status, contribution, name, level and avatar, and they must
            // be read in exactly that order.
            int status = reader.getInt();
            int memberContribution = reader.getInt();
            string memberName = reader.readString();
            int memberLevel = reader.getInt();
            string avatar = reader.readString();
            reader.recordEnd();
            clan_member.status = status;
            clan_member.contribution = memberContribution;
            clan_member.name = memberName;
            clan_member.level = memberLevel;
            clan_member.avatar = avatar;
            Game_Data.my_clan.member_list.Add(clan_member);
        }
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
