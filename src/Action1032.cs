using UnityEngine;

/// <summary>
/// Daily sign-in (Qiandao_menu_manager.apply_sign): no request fields, and the reply carries
/// nothing the caller reads.
/// </summary>
public class Action1032 : GameAction
{
	private ActionResult actionResult;
	public Action1032()
		: base(1032)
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
