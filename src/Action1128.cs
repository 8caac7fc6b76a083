/*
 * This action derives from BaseAction rather than GameAction; it sends no parameters and hands the
 * whole reply to the inherited getRoleInfos method.
 */
using UnityEngine;

public class Action1128 : BaseAction
{
	private ActionResult actionResult;
	public Action1128() : base(1128)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		getRoleInfos(reader);
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
