/*
 * Searches for a clan by Name with request 1134 and replaces Game_Data.clan_list with the single
 * Clan decoded from the reply, so afterwards the list shows only that result. Unlike the list
 * reply, this one carries no join flag, so clan_free_join is not assigned here. The decoded fields
 * are also written to the Unity log.
 */
using UnityEngine;

public class Action1134 : GameAction
{
    private ActionResult actionResult;
    public Action1134()
        : base(1134)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeString("Name", actionParam.Get<string>("Name"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        Game_Data.clan_list.Clear();
        Clan clan = new Clan();
        string name = reader.readString();
        int level = reader.getInt();
        string leaderName = reader.readString();
        int currentNum = reader.getInt();
        int maxNum = reader.getInt();
        int iconIndex = reader.getInt();
        string description = reader.readString();
        reader.recordEnd();
        clan.clan_name = name;
        clan.clan_level = level;
        clan.clan_leader_name = leaderName;
        clan.clan_member_count = currentNum;
        clan.clan_member_limit = maxNum;
        clan.clan_logo_index = iconIndex;
        clan.clan_des = description;
        Game_Data.clan_list.Add(clan);
        UnityEngine.Debug.Log("Name:" + name +" Level:"+level+" MasterName:"+leaderName+" currentNum:"+ currentNum + " MaxNum:"+maxNum + " IconIndex:"+ iconIndex);
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
