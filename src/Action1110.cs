/*
 * Sends request 1110 with the integer waresid and the string price, then logs the single string
 * the server returns and stores it under MSG in a fresh ActionResult.
 */
using UnityEngine;

public class Action1110 : GameAction
{
    private ActionResult actionResult;
    public Action1110()
        : base(1110)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("waresid", actionParam.Get<int>("waresid"));
        writer.writeString("price", actionParam.Get<string>("price"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        string msg = reader.readString();
        Debug.Log(msg);
        this.actionResult = new ActionResult();
        this.actionResult["MSG"] = msg;
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
