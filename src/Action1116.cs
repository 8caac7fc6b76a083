/*
 * Sends request 1116 with no parameters, reads one string from the reply and returns it under
 * NEWHERO in a new ActionResult; no other state is touched.
 */
using UnityEngine;

public class Action1116 : GameAction
{
    private ActionResult actionResult;
    public Action1116()
        : base(1116)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["NEWHERO"] = reader.readString();
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
