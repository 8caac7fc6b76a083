/*
 * Sends request 1114 with a single orderId string from the action parameters; nothing is decoded
 * from the reply, so no result is built.
 */
using UnityEngine;

public class Action1114 : GameAction
{
    private ActionResult actionResult;
    public Action1114()
        : base(1114)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeString("orderId", actionParam.Get<string>("orderId"));
    }
    protected override void DecodePackage(NetReader reader)
    {
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
