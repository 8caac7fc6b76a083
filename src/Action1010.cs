using UnityEngine;

/// <summary>
/// Hero level-up (heroUpgrade_item): sends the hero and the number of levels; the reply's MSG is
/// the tribe's new skill-point total, as text.
/// </summary>
public class Action1010 : GameAction
{
	private ActionResult actionResult;
	public Action1010()
		: base(1010)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("HeroId", actionParam.Get<int>("HeroId"));
		writer.writeInt32("Count", actionParam.Get<int>("Count"));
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
