/*
 * Sends request 1140 with a single integer, index, from the action parameters; the reply body is
 * not decoded.
 */
using UnityEngine;

public class Action1140 : GameAction
{
	private ActionResult actionResult;
	public Action1140()
		: base(1140)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
        writer.writeInt32("index", actionParam.Get<int>("index"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
