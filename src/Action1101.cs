/*
 * Sends request 1101 with one HeroId integer taken from the action parameters; the reply body is
 * not read, so no result is built.
 */
using UnityEngine;

public class Action1101 : GameAction
{
	private ActionResult actionResult;
	public Action1101()
		: base(1101)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("HeroId", actionParam.Get<int>("HeroId"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
