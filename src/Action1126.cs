/*
 * Sends request 1126 with one integer, LandId, from the action parameters; the reply body is not
 * decoded and no result is built.
 */
using UnityEngine;

public class Action1126 : GameAction
{
	private ActionResult actionResult;
	public Action1126()
		: base(1126)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("LandId", actionParam.Get<int>("LandId"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
