using UnityEngine;

/// <summary>
/// Sign-in record (Op_menu_manager.apply_sign): the days signed in so far and the last sign-in
/// time, as date text.
/// </summary>
public class Action1033 : GameAction
{
	private ActionResult actionResult;
	public Action1033()
		: base(1033)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["TotalSignDay"] = reader.getInt();
		actionResult["LastSignInTime"] = reader.readString();
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
