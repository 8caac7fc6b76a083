/*
 * Sends request 1108 with three values p1, p2 and p3, each fetched from the parameters as an
 * unsigned 64-bit number and written with writeInt64; the reply is not decoded.
 */
using System;
using UnityEngine;

public class Action1108 : GameAction
{
	private ActionResult actionResult;
	public Action1108()
		: base(1108)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt64("p1", actionParam.Get<UInt64>("p1"));
        writer.writeInt64("p2", actionParam.Get<UInt64>("p2"));
        writer.writeInt64("p3", actionParam.Get<UInt64>("p3"));
	}
	protected override void DecodePackage(NetReader reader)
	{

	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
