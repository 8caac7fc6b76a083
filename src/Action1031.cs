using UnityEngine;

/// <summary>
/// Tribe level-up (Op_menu_manager): no request fields; the caller raises the level itself and reads
/// nothing from the reply.
/// </summary>
public class Action1031 : GameAction
{
	private ActionResult actionResult;
	public Action1031()
		: base(1031)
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
