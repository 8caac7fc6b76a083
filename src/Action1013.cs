using UnityEngine;

/// <summary>
/// Renames a hero: sends its id and the new name; the reply body carries nothing.
/// </summary>
public class Action1013 : GameAction
{
	private ActionResult actionResult;
	public Action1013()
		: base(1013)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("HeroId", actionParam.Get<int>("HeroId"));
		writer.writeString("name", actionParam.Get<string>("name"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
