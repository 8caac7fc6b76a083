/*
 * Sends request 1102 with two integers, HeroId then EvoluteToType, written in that order from the
 * action parameters; nothing is decoded from the reply.
 */
using UnityEngine;

public class Action1102 : GameAction
{
	private ActionResult actionResult;
	public Action1102()
		: base(1102)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("HeroId", actionParam.Get<int>("HeroId"));
		writer.writeInt32("EvoluteToType", actionParam.Get<int>("EvoluteToType"));
	}
	protected override void DecodePackage(NetReader reader)
	{
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
