/*
 * Requests the login-activity state without parameters and writes the reply straight into
 * Game_Data: the login day count, then a byte for activity_can_login_today where any nonzero value
 * means true.
 */
using System;
using UnityEngine;

public class Action1115 : GameAction
{
    private ActionResult actionResult;
    public Action1115()
        : base(1115)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        Game_Data.activity_login_day = reader.getInt();
        Game_Data.activity_can_login_today = Convert.ToBoolean(reader.getByte());
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
