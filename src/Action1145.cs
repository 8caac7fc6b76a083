/*
 * Sends request 1145 with an integer type and copies the clan level and then the contribution from
 * the reply into Game_Data.my_clan, in that read order; no result is built.
 */
using UnityEngine;

public class Action1145 : GameAction
{
	private ActionResult actionResult;
	public Action1145()
		: base(1145)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
        writer.writeInt32("type", actionParam.Get<int>("type"));
	}
	protected override void DecodePackage(NetReader reader)
	{
        int clanLevel = reader.getInt();
        int contribution = reader.getInt();
		Game_Data.my_clan.clan_level = clanLevel;
		Game_Data.my_clan.contribution = contribution;
    }
    public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
