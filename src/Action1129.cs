/*
 * Reads a free count, a content string and a cost for request 1129 and returns them in a new
 * ActionResult. freeCount is stored as a string but cost as an int, so readers must cast each
 * accordingly.
 */
using UnityEngine;

public class Action1129 : GameAction
{
    private ActionResult actionResult;
    public Action1129()
        : base(1129)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        int free_max_count = reader.getInt();
        string content = reader.readString();
        int cost = reader.getInt();

        this.actionResult = new ActionResult();
        this.actionResult["freeCount"] = free_max_count.ToString();
        this.actionResult["content"] = content;
        this.actionResult["cost"] = cost;

        // The free count also feeds Red_Dot.lucky_roll_remain_time directly.
        Red_Dot.lucky_roll_remain_time = free_max_count;
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
