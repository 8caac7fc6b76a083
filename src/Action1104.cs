/*
 * Decodes the large reply to request 1104, which sends no parameters. A few values go into the
 * returned ActionResult, and most are written straight into static state on Define and Game_Data.
 * Reads follow strict wire order, so adding, dropping or reordering one shifts every later value.
 * After all reads, the hero lock list, the god gallery mask and the activity flags are
 * post-processed.
 */
using System;
using UnityEngine;

public class Action1104 : GameAction
{
	private ActionResult actionResult;
	public Action1104()
		: base(1104)
	{
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
        this.actionResult = new ActionResult();
        this.actionResult["REMAIN"] = reader.getInt();
		this.actionResult["HASSIGNIN"] = Convert.ToBoolean(reader.getByte());
		this.actionResult["HASNEWMAIL"] = Convert.ToBoolean(reader.getByte());
		this.actionResult["HASNEWFRIEND"] = Convert.ToBoolean(reader.getByte());
		this.actionResult["MAINTAINTIMER"] = reader.getInt();
		// Both remaining-time values are capped at 2147483648.0 before being stored: 3e9 becomes
		// 2147483648.0, while 100.5 passes through unchanged.
		double remain_seconds = reader.getDouble();
		if (remain_seconds > 2147483648.0)
		{
			remain_seconds = 2147483648.0;
		}
		this.actionResult["AREANREMAIN"] = remain_seconds;
		remain_seconds = reader.getDouble();
		if (remain_seconds > 2147483648.0)
		{
			remain_seconds = 2147483648.0;
		}
		this.actionResult["MARKETREMAIN"] = remain_seconds;
        Define.reborn_rate = reader.getInt();
        Define.double_rate = reader.getInt();
        Define.enable_gods = String_Tool.prase_to_int_list(reader.readString(), '|');
        Define.hero_gallery = reader.getLong();
        // Non-positive values from the server are raised to 1, so hero_gallery is at least 1 once
        // this line has run.
        if (Define.hero_gallery <= 0) Define.hero_gallery = 1;
        Define.god_gallery = reader.getLong();
        Define.boss_gallery = reader.getLong();
        Define.chat_world_channel_key = reader.readString();
        Define.purchasing_id = reader.readString();
        Define.channel_360 = reader.readString();
        Define.channel_uc = reader.readString();
        Define.channel_youku = reader.readString();
        Define.festival_index = reader.getInt();
        double arena_refresh_seconds = reader.getDouble();
        // The server sends a relative number of seconds, and this turns it into an absolute local
        // time: 90 gives a time 90 seconds from now.
        Game_Data.arena_refresh_time = DateTime.Now.AddSeconds(arena_refresh_seconds);
        // Three is subtracted from the server's count, so a value of 5 leaves 2.
        Game_Data.remain_ad_count = reader.getInt() - 3;
		Game_Data.remain_ad_diamond_count = reader.getInt();
        Game_Data.is_danbi_on = Convert.ToBoolean(reader.getInt());
        Game_Data.is_leiji_on = Convert.ToBoolean(reader.getInt());
        Game_Data.is_quanmin_on = Convert.ToBoolean(reader.getInt());
		Define.channel_oppo = reader.readString();

        Game_Data.is_chengzhang_on = Convert.ToBoolean(reader.getInt());
        string fragment = reader.readString();

		Define.is_clan_avaliable = reader.getInt() == 1;

		Define.is_diving = reader.getInt() ==1;

		Define.diving_url = reader.readString();

		Define.diving_content = reader.readString();

		Game_Data.dedicate_rate = reader.getInt();

		Game_Data.fb_share = reader.readString();
		Game_Data.fb_image = reader.readString();

		// Local clock minus server clock, positive when the device runs ahead; Convert.ToDateTime
		// throws on an unparseable string, which stops the remaining reads.
		Game_Data.server_time_diff = DateTime.Now - Convert.ToDateTime(reader.readString());
		Game_Data.zaldevex_callback_url = reader.readString();

    	Game_Data.chat_key = reader.readString();
        Game_Data.channel_world = reader.readString();
        Game_Data.channel_horse_run = reader.readString();

        Define.is_zaldevex_in_app_normal = reader.getInt() == 1;
    	Game_Data.is_score_shop_on = reader.getInt() == 1;
    	Game_Data.is_shilian_on = reader.getInt() == 1;

		Define.zaldevex_sdk_key = reader.readString();

        if(GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWide
		|| GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA
		|| GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroCN
		|| GameSetting.CHANNEL_TYPE == Define.Channel_Type.kHeroEN
		|| GameSetting.CHANNEL_TYPE == Define.Channel_Type.kDIANHUN)
			ChatManager.GetInstance().Init();

		char[] lock_chars = fragment.ToCharArray();
        Define.hero_lockes.Clear();
        // Index 0 is a placeholder set to false, so character n of the string lands at index n+1,
        // and "101" yields false, true, false, true.
        Define.hero_lockes.Add(false);
        for (int i = 0; i < lock_chars.Length; i++)
        {
            Define.hero_lockes.Add(lock_chars[i] == '1');
        }
        // The god_gallery read earlier is replaced here: each enabled god number i sets bit i-1,
        // so enable_gods 1 and 3 give a mask of 5.
        Define.god_gallery = 0;
        foreach (int i in Define.enable_gods)
        {
            Define.god_gallery = Define.god_gallery | (1L << (i - 1));
        }
		// When activity blocking is on, the four activity flags read from the server are
		// overridden.
		if (Define.is_activity_block)
        {
			Game_Data.is_danbi_on = false;
			Game_Data.is_leiji_on = false;
			Game_Data.is_quanmin_on = true;
			Game_Data.is_chengzhang_on = true;
		}
    }
    public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
