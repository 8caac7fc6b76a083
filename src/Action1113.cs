/*
 * Sends request 1113 with one string, cooperatorOrderSerial, taken from the action parameters; the
 * reply body is not read and no result is built.
 */
using UnityEngine;

public class Action1113 : GameAction
{
    private ActionResult actionResult;
    public Action1113()
        : base(1113)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeString("cooperatorOrderSerial", actionParam.Get<string>("cooperatorOrderSerial"));
    }
    protected override void DecodePackage(NetReader reader)
    {
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
