/*
 * Sends request 1122 with a single Count integer from the action parameters and reads nothing from
 * the reply.
 */
using UnityEngine;

public class Action1122 : GameAction
{
	private ActionResult actionResult;
	public Action1122()
		: base(1122)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("Count", actionParam.Get<int>("Count"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
