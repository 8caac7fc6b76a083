using System;
using UnityEngine;

/// <summary>
/// One page of the mail box (Op_menu_manager.apply_mails): the reply is a count, then one record per
/// mail {id, title, content, sender, time as date text, attach, isReward}; it replaces
/// Game_Data.mail_date, keyed by id.
/// </summary>
public class Action1051 : GameAction
{
	private ActionResult actionResult;
	public Action1051()
		: base(1051)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("PageIndex", actionParam.Get<int>("PageIndex"));
		writer.writeInt32("PageSize", actionParam.Get<int>("PageSize"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		Game_Data.mail_date.Clear();
		int count = reader.getInt();
		for (int i = 0; i < count; i++)
		{
			Mail_Data data = new Mail_Data();
			reader.recordBegin();
			data.id = reader.getInt();
			data.title = reader.readString();
			data.content = reader.readString();
			data.sender = reader.readString();
			data.time = Convert.ToDateTime(reader.readString());
			data.attach = reader.readString();
			data.isReward = reader.getInt() == 1;
			reader.recordEnd();
			Game_Data.mail_date[data.id] = data;
		}
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
