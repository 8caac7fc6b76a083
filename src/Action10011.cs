using UnityEngine;

/// <summary>
/// Asks the passport server to text a verification code to the mobile number being bound.
/// </summary>
public class Action10011 : GameAction
{
	private ActionResult actionResult;
	public Action10011()
		: base(10011)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("Handler", actionParam.Get<string>("Handler"));
		writer.writeString("PassportId", actionParam.Get<string>("PassportId"));
		writer.writeString("Mobile", actionParam.Get<string>("Mobile"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
