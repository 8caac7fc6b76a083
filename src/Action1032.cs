using UnityEngine;

/// <summary>
/// Daily sign-in (Qiandao_menu_manager.apply_sign): no request fields; the reply carries the id
/// the server gave the hero that the day's reward grants, 0 when it grants none.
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
		actionResult["HEROID"] = reader.getInt();
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
