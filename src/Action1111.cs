/*
 * Requests the notice list with no parameters and rebuilds Game_Data.game_notice from the reply,
 * keyed by each notice's index. The old entries are cleared first, so the collection holds only
 * the latest set.
 */
using System;
using UnityEngine;

public class Action1111 : GameAction
{
    private ActionResult actionResult;
    public Action1111()
        : base(1111)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        Game_Data.game_notice.Clear();
        int count = reader.getInt();
        for (int i = 0; i < count; i++)
        {
            Game_Notice game_notice;
            game_notice = new Game_Notice();
            reader.recordBegin();
            game_notice.index = reader.getInt();
            game_notice.title = reader.readString();
            game_notice.content = reader.readString().Replace("\\u3000", "　");
            string date_info = reader.readString();
            string[] date_info_array = date_info.Split(' ');
            // Only the part before the first space is kept, and a string without spaces is kept
            // whole.
            game_notice.date = date_info_array[0];
            Game_Data.game_notice.Add(game_notice.index, game_notice);
            reader.recordEnd();
        }
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
