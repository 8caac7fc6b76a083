using UnityEngine;

/// <summary>
/// Buys one shop good by id; MSG is what a seed brought (empty for other goods).
/// </summary>
public class Action1036 : GameAction
{
	private ActionResult actionResult;
	public Action1036()
		: base(1036)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ID", actionParam.Get<int>("ID"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["MSG"] = reader.readString();
	}
	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
