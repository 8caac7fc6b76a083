using UnityEngine;

/// <summary>
/// Feeds a fish to a hero (EatFish_menu_manager): the fish id and the hero; the reply body carries
/// nothing.
/// </summary>
public class Action1056 : GameAction
{
	private ActionResult actionResult;
	public Action1056()
		: base(1056)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ID", actionParam.Get<int>("ID"));
		writer.writeInt32("HeroId", actionParam.Get<int>("HeroId"));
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
