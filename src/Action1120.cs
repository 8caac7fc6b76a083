/*
 * Decodes the reply to request 1120, sent without parameters, into four sections that update
 * activity reward state in Game_Data. The sections come in a fixed order, each prefixed by its own
 * count: progress records, amount records for danbi_can_reward, amount records for
 * danbi_has_reward, then the leiji condition and reward lists. Each record is bracketed by
 * recordBegin and recordEnd.
 */
using System;
using UnityEngine;

public class Action1120 : GameAction
{
	private ActionResult actionResult;
	public Action1120()
		: base(1120)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		int count = reader.getInt();
		for (int i = 0; i < count; i++)
		{
			reader.recordBegin();
			int type = reader.getInt();
			int rewardId = reader.getInt();
			int finishedCount = reader.getInt();
			reader.recordEnd();
			// Types 1 to 4 pick which activity to update, and any other type is skipped; the
			// stored last reward id is one less than the one sent, so 3 becomes 2.
			switch (type)
			{
			case 1:
				Game_Data.leiji_last_reward_id = rewardId - 1;
				Game_Data.leiji_finished_count = finishedCount;
				break;
			case 2:
				Game_Data.chengzhang_last_reward_id = rewardId - 1;
				Game_Data.chengzhang_finished_count = finishedCount;
				break;
			case 3:
				Game_Data.fuli_last_reward_id = rewardId - 1;
				Game_Data.fuli_finished_count = finishedCount;
				break;
			case 4:
				Game_Data.chengzhang_last_reward_id2 = rewardId - 1;
				Game_Data.chengzhang_finished_count2 = finishedCount;
				break;
			}
		}
		count = reader.getInt();
		for (int j = 0; j < count; j++)
		{
			reader.recordBegin();
			int amount = reader.getInt();
			bool canReward = Convert.ToBoolean(reader.getByte());
			reader.recordEnd();
			// Each amount is matched against the first six entries of Define.diamond_price_list,
			// parsed with int.Parse. The first match sets that slot, an unmatched amount is
			// dropped, and slots not mentioned keep their earlier values.
			if (amount == int.Parse(Define.diamond_price_list[0]))
			{
				Game_Data.danbi_can_reward[0] = canReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[1]))
			{
				Game_Data.danbi_can_reward[1] = canReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[2]))
			{
				Game_Data.danbi_can_reward[2] = canReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[3]))
			{
				Game_Data.danbi_can_reward[3] = canReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[4]))
			{
				Game_Data.danbi_can_reward[4] = canReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[5]))
			{
				Game_Data.danbi_can_reward[5] = canReward;
			}
		}
		count = reader.getInt();
		for (int k = 0; k < count; k++)
		{
			reader.recordBegin();
			int amount = reader.getInt();
			bool hasReward = Convert.ToBoolean(reader.getByte());
			reader.recordEnd();
			if (amount == int.Parse(Define.diamond_price_list[0]))
			{
				Game_Data.danbi_has_reward[0] = hasReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[1]))
			{
				Game_Data.danbi_has_reward[1] = hasReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[2]))
			{
				Game_Data.danbi_has_reward[2] = hasReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[3]))
			{
				Game_Data.danbi_has_reward[3] = hasReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[4]))
			{
				Game_Data.danbi_has_reward[4] = hasReward;
			}
			else if (amount == int.Parse(Define.diamond_price_list[5]))
			{
				Game_Data.danbi_has_reward[5] = hasReward;
			}
		}
		// Only the leiji lists are cleared, and they are refilled in parallel, so condition i
		// belongs to reward list i.
		Game_Data.leiji_reward.Clear();
		Game_Data.leiji_condition.Clear();
		count = reader.getInt();
		for (int l = 0; l < count; l++)
		{
			reader.recordBegin();
			// This first field is read only to keep the stream aligned.
			int unused = reader.getInt();
			int condition = reader.getInt();
			string itemString = reader.readString();
			reader.recordEnd();
			Game_Data.leiji_condition.Add(condition);
			Game_Data.leiji_reward.Add(Game_Data.convert_string_to_item_list(itemString));
		}
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
