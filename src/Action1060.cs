using UnityEngine;

/// <summary>
/// River-god daily bonus (Net.NetType.kGetRiverGodTaskExtReward, Rivergod_menu_manager): no request
/// fields; the caller takes the bonus from its own table, so the reply carries nothing it reads.
/// </summary>
public class Action1060 : GameAction
{
	private ActionResult actionResult;
	public Action1060()
		: base(1060)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
