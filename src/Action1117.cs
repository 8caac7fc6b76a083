/*
 * Reads the player's gift, growth-plan and VIP state from the reply to request 1117 and writes
 * every value into Game_Data; no ActionResult is built. Flags arrive as single bytes, where any
 * nonzero value means true.
 */
using System;
using UnityEngine;

public class Action1117 : GameAction
{
	private ActionResult actionResult;
	public Action1117()
		: base(1117)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		Game_Data.has_got_first_gift = Convert.ToBoolean(reader.getByte());
		Game_Data.has_growth_plan = Convert.ToBoolean(reader.getByte());
		Game_Data.is_life_vip = Convert.ToBoolean(reader.getByte());
		Game_Data.is_month_vip = Convert.ToBoolean(reader.getByte());
		Game_Data.totem_forge_rate_bouns = reader.getInt();
		Game_Data.offline_reward_bouns = reader.getInt();
		Game_Data.todays_month_vip_reward = Convert.ToBoolean(reader.getByte());
		Game_Data.todays_life_vip_reward = Convert.ToBoolean(reader.getByte());
		double num = reader.getDouble();
		// A negative remaining time sets the month VIP end to now; otherwise 3600 remaining
		// seconds put it one hour ahead.
		if (num < 0.0)
		{
			Game_Data.month_vip_end_time = DateTime.Now;
		}
		else
		{
			Game_Data.month_vip_end_time = DateTime.Now.AddSeconds(num);
		}
        Game_Data.activity_login_day = reader.getInt();
        Game_Data.activity_can_login_today = Convert.ToBoolean(reader.getByte());
        // The life VIP end time is set to now here and is not read from the reply.
        Game_Data.life_vip_end_time = DateTime.Now;
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
