/*
 * Sends request 1127 with no parameters, reads one string from the reply and returns it under
 * FISHES in a new ActionResult.
 */
using UnityEngine;

public class Action1127 : GameAction
{
	private ActionResult actionResult;
	public Action1127()
		: base(1127)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
        this.actionResult = new ActionResult();
        this.actionResult["FISHES"] = reader.readString();
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
