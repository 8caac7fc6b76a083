using UnityEngine;

/// <summary>
/// Puts a god into a slot (IsClear 2 = equip). When the server agrees the slot is set and the god
/// buffs are summed again.
/// </summary>
public class Action1016 : GameAction
{
	private ActionResult actionResult;
	private int index;
	private int godId;
	public Action1016()
		: base(1016)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		index = actionParam.Get<int>("Index");
		godId = actionParam.Get<int>("GodId");
		writer.writeInt32("Index", index);
		writer.writeInt32("GodId", godId);
		writer.writeInt32("IsClear", actionParam.Get<int>("IsClear"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		Game_Data.current_gods[index] = godId;
		Game_Data.reset_god_buffs();
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
