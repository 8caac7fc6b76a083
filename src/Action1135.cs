/*
 * Sends request 1135 with one Name string, then reads a single integer from the reply and returns
 * it unchanged under IsEnter in a new ActionResult.
 */
using UnityEngine;

public class Action1135 : GameAction
{
    private ActionResult actionResult;
    public Action1135()
        : base(1135)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeString("Name", actionParam.Get<string>("Name"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        int isEnter = reader.getInt();
        this.actionResult = new ActionResult();
        this.actionResult["IsEnter"] = isEnter;
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
