using UnityEngine;

/// <summary>
/// River-god task trade (Net.NetType.kGetRiverGodTaskReward, Rivergod_menu_manager): the task
/// number 1..3; the reply's MSG is the fish won, "fishId_count".
/// </summary>
public class Action1059 : GameAction
{
	private ActionResult actionResult;
	public Action1059()
		: base(1059)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("No", actionParam.Get<int>("No"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["MSG"] = reader.readString();
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
