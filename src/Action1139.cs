/*
 * Rebuilds the clan's apply list from the reply to request 1139. The list is cleared, then one
 * Clan_Apply holding name, level and avatar is added per record in the order received, and each
 * entry is also written to the Unity log.
 */
using UnityEngine;

public class Action1139 : GameAction
{
	private ActionResult actionResult;
	public Action1139()
		: base(1139)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
        Game_Data.my_clan.apply_list.Clear();
        int count = reader.getInt();
        for (int i = 0; i < count; i++)
        {
            reader.recordBegin();
            string name = reader.readString();
            int level = reader.getInt();
            string avatar = reader.readString();
            reader.recordEnd();
            Clan_Apply clan_apply = new Clan_Apply();
            clan_apply.name = name;
            clan_apply.level = level;
            clan_apply.avatar = avatar;
            Game_Data.my_clan.apply_list.Add(clan_apply);
            UnityEngine.Debug.Log("Name:" + name + " Level:" + level + " HeadImg:" + avatar);
        }
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
