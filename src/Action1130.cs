/*
 * Sends request 1130 without parameters, reads a single message string from the reply and returns
 * it under MSG in a fresh ActionResult.
 */
using UnityEngine;

public class Action1130 : GameAction
{
    private ActionResult actionResult;
    public Action1130()
        : base(1130)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        string msg = reader.readString();
        this.actionResult = new ActionResult();
        this.actionResult["MSG"] = msg;
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
