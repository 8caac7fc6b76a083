/*
 * Defines numbered network actions, each a GameAction subclass built with its action code,
 * covering payments, clan rewards, festival activity, recharge and sign-in data, and item bag
 * requests. For each action, SendParameter copies named values from the ActionParam into the
 * NetWriter, and DecodePackage reads the reply from the NetReader field by field in a fixed order,
 * so each read must match the layout the server writes. Many decoders put nothing in actionResult
 * and instead write straight into static Game_Data fields and lists, clearing those lists before
 * refilling them. Where DecodePackage never assigns actionResult, GetResponseData returns null.
 */
using System;
using System.Collections.Generic;
using Model.DataModel;
using UnityEngine;
using Model.ConfigModel;
using GameServer.Script.Model.DataModel;
using System.Text.RegularExpressions;

//微博支付
public class Action1146:GameAction
{
	/// <summary>
	/// Holds the decoded reply and stays null until DecodePackage assigns it.
	/// </summary>
	private ActionResult actionResult;

	/// <summary>
	/// Passes 1146 to the GameAction constructor, which ties this class to that action code; every
	/// class below does the same with its own number.
	/// </summary>
	public Action1146():base(1146)
	{
		
	}
	
	
	/// <summary>
	/// Forwards nine string parameters under the same key names they have in the ActionParam, each
	/// read with Get&lt;string&gt;, so the caller supplies all nine as strings.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("openid",actionParam.Get<string>("openid"));
		writer.writeString("openkey",actionParam.Get<string>("openkey"));
		writer.writeString("pay_token",actionParam.Get<string>("pay_token"));
		writer.writeString("payitem",actionParam.Get<string>("payitem"));
		writer.writeString("goodsmeta",actionParam.Get<string>("goodsmeta"));
		writer.writeString("pf",actionParam.Get<string>("pf"));
		writer.writeString("pfkey",actionParam.Get<string>("pfkey"));
		writer.writeString("session_id",actionParam.Get<string>("session_id"));
		writer.writeString("session_type",actionParam.Get<string>("session_type"));
	}
	
	/// <summary>
	/// The reply is a single string, stored under "MSG" and also written to the Unity console.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		string ret=reader.readString();
		actionResult=new ActionResult();
		actionResult["MSG"]=ret;
		UnityEngine.Debug.Log(ret);
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}


/// <summary>
/// Sends no parameters and decodes three reply fields into actionResult.
/// </summary>
public class Action1147:GameAction
{
	private ActionResult actionResult;

	public Action1147():base(1147)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{

	}
	
	/// <summary>
	/// Reads an int, a string and an int in that order. freeCount is stored as its string form
	/// while cost stays an int, so code reading "freeCount" and "cost" must expect different value
	/// types.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		int freeCount=reader.getInt();
		string content=reader.readString();
		int cost=reader.getInt();
		
		actionResult=new ActionResult();
		actionResult["freeCount"]=freeCount.ToString();
		actionResult["content"]=content;
		actionResult["cost"]=cost;
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}


//免费
public class Action1148:GameAction
{
	private ActionResult actionResult;
	
	public Action1148():base(1148)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{

	}
	
	/// <summary>
	/// Stores the single reply string under "MSG", as Action1146 does but without logging it.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		string ret=reader.readString();
		actionResult=new ActionResult();
		actionResult["MSG"]=ret;
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//检查角色命名
public class Action1149:GameAction
{
	private ActionResult actionResult;

	public Action1149():base(1149)
	{
		
	}
	
	
	/// <summary>
	/// Sends the name to be checked. DecodePackage assigns nothing, so GetResponseData returns null
	/// for this action.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("name",actionParam.Get<string>("name"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{

	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//领取商会鱼类
public class Action1150:GameAction
{
	private ActionResult actionResult;
	
	public Action1150():base(1150)
	{
		
	}
	
	
	/// <summary>
	/// FishIds goes out as one string whose format the caller decides.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("FishIds",actionParam.Get<string>("FishIds"));
	}
	
	/// <summary>
	/// The reply holds the clan's new level and contribution, read in that order. They overwrite
	/// the shared Game_Data.my_clan values instead of going into actionResult.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		int clan_level=reader.getInt();
		int contribution=reader.getInt();
		Game_Data.my_clan.clan_level=clan_level;
		Game_Data.my_clan.contribution=contribution;
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//领取商会图腾
public class Action1151:GameAction
{
	private ActionResult actionResult;

	public Action1151():base(1151)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends TotemIds as one string.
		writer.writeString("TotemIds",actionParam.Get<string>("TotemIds"));
	}
	
	/// <summary>
	/// Same reply layout and Game_Data.my_clan update as Action1150: level first, then
	/// contribution.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		int clan_level=reader.getInt();
		int contribution=reader.getInt();
		Game_Data.my_clan.clan_level=clan_level;
		Game_Data.my_clan.contribution=contribution;
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//领取商会种子
public class Action1152:GameAction
{
	private ActionResult actionResult;

	
	public Action1152():base(1152)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends SeedIds as one string.
		writer.writeString("SeedIds",actionParam.Get<string>("SeedIds"));
	}
	
	/// <summary>
	/// Same reply layout and Game_Data.my_clan update as Action1150 and Action1151.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		int clan_level=reader.getInt();
		int contribution=reader.getInt();
		Game_Data.my_clan.clan_level=clan_level;
		Game_Data.my_clan.contribution=contribution;
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//获取是否开放新活动
public class Action1153:GameAction
{
	private ActionResult actionResult;

	public Action1153():base(1153)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		
		
	}
	
	/// <summary>
	/// Any positive has_festival sets the flag. Decoding stops early only when the value is exactly
	/// zero, so a negative value clears the flag and still reads the rest of the packet.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		int has_festival=reader.getInt();
		Game_Data.festival_activity.has_festival=has_festival>0;
		if(has_festival==0)
			return;
		
		// Reading these three strings moves the reader past them, which keeps every following
		// field aligned.
		string tag_name = reader.readString();				// 物品名称
		string reward_class_name = reader.readString();		// 奖励类别名称
		string condition_class_name = reader.readString();	// 条件类别名称
		
		
		// Every "<br>" in the display strings becomes Environment.NewLine. The same Regex is
		// reused for all eight text fields read below.
		Regex reg = new Regex("<br>");
		Game_Data.festival_activity.festival_tag = reg.Replace(reader.readString(),Environment.NewLine);		// 标签
		
		// 部队界面
		Game_Data.festival_activity.bg_index = reader.getInt();
		Game_Data.festival_activity.top_title = reg.Replace(reader.readString(),Environment.NewLine);
		Game_Data.festival_activity.top_info_1 = reg.Replace(reader.readString(),Environment.NewLine);
		Game_Data.festival_activity.top_info_2 = reg.Replace(reader.readString(),Environment.NewLine);
		
		Game_Data.festival_activity.bottom_title = reg.Replace(reader.readString(),Environment.NewLine);
		Game_Data.festival_activity.bottom_info_1 = reg.Replace(reader.readString(),Environment.NewLine);
		Game_Data.festival_activity.bottom_info_2 = reg.Replace(reader.readString(),Environment.NewLine);
		Game_Data.festival_activity.bottom_info_3 = reg.Replace(reader.readString(),Environment.NewLine);
		
		// 结束时间
		double ending_time_second = reader.getDouble();
		// Caps the remaining seconds at 2147483648 before adding them to the current local time.
		// For example, 5000000000 becomes 2147483648, roughly 68 years ahead.
		if(ending_time_second > 2147483648)
			ending_time_second = 2147483648;
		Game_Data.festival_activity.ending_time = DateTime.Now.AddSeconds(ending_time_second);
		
		
		// 兑换相关
		Game_Data.festival_activity.exchanges.Clear();
		// The exchange list was cleared just above, so this count alone defines its contents. A
		// count of zero leaves it empty.
		int ecxhange_num = reader.getInt();
		for(int i=0; i<ecxhange_num;i++)
		{
			Activity_Exchange data;
			data = new Activity_Exchange();
			
			reader.recordBegin();
			int exchange_index = reader.getInt();	// 兑换索引
			int sub_id = reader.getInt();	// 子id
			int condition_id = reader.getInt();	// 条件id
			int condition_amount = reader.getInt();	// 条件数量
						   
			string condi_name = reader.readString();	// 条件物品名称
			string reaward = reader.readString();	// 奖励物品
			reader.recordEnd();
			
			data.activity_index = exchange_index;
			data.activity_sub_id = sub_id;
			// Every exchange condition gets class_index 2 whatever the record holds. Only its type
			// and amount come from the server.
			data.conditions.class_index =2 ;
			data.conditions.type_index = condition_id;
			data.conditions.amount = condition_amount;
			
			// The reward is read as "class_type_amount". For example, "3_12_5" gives
			// reward class 5, type 12 and amount 5. Fewer than three parts or non-numeric parts
			// make int.Parse or the indexing throw, and the rest of the packet stays unread.
			string[] reward_parts = reaward.Split('_');
			int reward_class_id = int.Parse(reward_parts[0]);
			// Maps the server's reward class to a local class_index: 3 to 5, 4 to 4 and 6 to 3.
			// Any other class leaves class_index as the new Activity_Exchange set it.
			switch(reward_class_id)
			{
			case 3:
				data.rewards.class_index = 5;
				break;
				
			case 4:
				data.rewards.class_index = 4;
				break;
				
			case 6:
				data.rewards.class_index = 3;
				break;
			}
			data.rewards.type_index = int.Parse(reward_parts[1]);
			data.rewards.amount = int.Parse(reward_parts[2]);
			
			
			Game_Data.festival_activity.exchanges.Add(data);
		}
		
		// 礼包相关
		ecxhange_num = reader.getInt();
		for(int i=0; i<ecxhange_num;i++)
		{
			reader.recordBegin();
			int gift_index = reader.getInt();	// 兑换礼包索引
			int gift_sub_id = reader.getInt();	// 礼包子id
			int gift_pack_id = reader.getInt();	// 充值包id
			int pack_type = reader.getInt();
			string gift_name = reader.readString();		// 名称
            string content = reader.readString();		// 礼包物品
			Game_Data.festival_activity.in_app_purchase_index = pack_type;
			reader.recordEnd();
			
			Game_Data.festival_activity.gift_index = gift_index;
			Game_Data.festival_activity.gift_sub_id = gift_sub_id;

            Game_Data.festival_activity.gift_items.Clear();
            // content lists items separated by '|', each written as class_type_amount. For
            // "5_3_10|3_7_1", the first item gets class_index 2, type 3 and amount 10, and the
            // second gets class_index 5, type 7 and amount 1.
            string[] items = content.Split('|');
            foreach (string s in items)
            {
                string[] temp = s.Split('_');

                Item_Pack item;
                item = new Item_Pack();
                int reward_class_id = int.Parse(temp[0]);
                // Same mapping as the exchange rewards, plus class 5 to 2. Other classes leave
                // class_index unchanged.
                switch (reward_class_id)
                {
                    case 3:
                        item.class_index = 5;
                        break;

                    case 4:
                        item.class_index = 4;
                        break;

                    case 5:
                        item.class_index = 2;
                        break;

                    case 6:
                        item.class_index = 3;
                        break;
                }
                item.type_index = int.Parse(temp[1]);
                item.amount = int.Parse(temp[2]);


                Game_Data.festival_activity.gift_items.Add(item);
            }
            
            
		}
		// Joins the last gift's index and sub id with an underscore, such as "4_2". The key is
		// compared with each key string read below.
		string gift_key = Game_Data.festival_activity.gift_index+"_"+Game_Data.festival_activity.gift_sub_id;
        // can_buy_gift starts true. The first key that equals gift_key turns it false and ends the
        // scan.
        Game_Data.festival_activity.can_buy_gift = true;
        ecxhange_num = reader.getInt();
        for (int i = 0; i < ecxhange_num; i++)
        {
            reader.recordBegin();
            string key = reader.readString();
            if (key == gift_key)
            {
                Game_Data.festival_activity.can_buy_gift = false;
                break;
            }
            reader.recordEnd();
        }
       
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//测试秒破部队验证
public class Action1154:GameAction
{
	private ActionResult actionResult;
	
	public Action1154():base(1154)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends ID and SubID as Int32 values. DecodePackage reads nothing, so actionResult stays
		// null.
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
		writer.writeInt32("SubID",actionParam.Get<int>("SubID"));	
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//获取活动奖励
public class Action1155 : GameAction
{
	private ActionResult actionResult;

	public Action1155():base(1155)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends ID as an Int32. The reply is a single message string stored under "MSG".
		writer.writeInt32("ID",actionParam.Get<int>("ID"));	
	}
	
	protected override void DecodePackage(NetReader reader)
	{
        actionResult = new ActionResult();
        string ret = reader.readString();
        actionResult["MSG"] = ret;
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//技能得到英雄数据
public class Action1156:GameAction
{
	private ActionResult actionResult;

	public Action1156():base(1156)
	{

	}

	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends ID as an Int32. The reply fills Game_Data instead of actionResult.
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		// The reply is four counted lists in this order: army heroes, god equipment, god data and
		// heroes, followed by two ints. Each count comes before its records.
		int n = reader.getInt ();
		
		// A fresh Pvp_Army_Data is filled and assigned to Game_Data.pvp_army_data only after all
		// four lists are read, so the shared value changes only if decoding reaches that point.
		Pvp_Army_Data army_data = new Pvp_Army_Data ();		
		army_data.armherodata.Clear ();
		for (int i=0; i<n; i++) 
		{
			ArmyHeroData data = new ArmyHeroData();
			reader.recordBegin();
	        data.ArmyHeroId = reader.getInt ();
			data.HeroId = reader.getInt ();
	        
			reader.recordEnd ();
			army_data. armherodata.Add (data);
			
		}

		army_data.godEquipment.Clear ();
		n = reader.getInt ();
	
		for (int i=0; i<n; i++) {
			GodEquipment data = new GodEquipment();
			reader.recordBegin ();
	        data.Index = reader.getInt ();
			data.GodId = reader.getInt ();
			army_data.godEquipment.Add (data);
			reader.recordEnd ();
		}
		
	
		
		army_data. godData.Clear();
		n = reader.getInt ();
		for (int i=0; i<n; i++) {
			GodData data = new GodData();
			
			reader.recordBegin();
	        data.GodId = reader.getInt ();
			data.GodType = reader.getInt ();
			data.Level = reader.getInt ();
			data.CurrentFaith = reader.getInt ();
			
			reader.recordEnd ();
			
			army_data.godData.Add (data);
		}
		
		
		army_data.herodata.Clear();
		n = reader.getInt ();
		for (int i=0; i<n; i++) {
			HeroData herodata = new HeroData ();
			
			reader.recordBegin ();
	        herodata.RoleId = reader.getInt ();
			herodata.HeroId = reader.getInt ();
			herodata.HeroName = reader.readString ();
			herodata.HeroType = reader.getInt ();
			herodata.Level = reader.getInt ();
			herodata.Extra_Armor_Rating = reader.getInt ();
			herodata.Extra_Attack_Speed = reader.getInt ();
			herodata.Extra_Critical_Chance = reader.getInt ();
			herodata.Extra_Evade_Chance = reader.getInt ();
			herodata.Extra_Hit_Point = reader.getInt ();
			herodata.Extra_Magic_Damage = reader.getInt ();
			herodata.Extra_Physical_Damage = reader.getInt ();
			herodata.Extra_Spell_Resistance = reader.getInt ();
			herodata.TodayEatFishCount = reader.getInt ();
			
			// The server gives elapsed seconds, with the same 2147483648 cap. Subtracting them
			// from now gives the last refresh time, so 3600 means one hour ago.
			double second = reader.getDouble();
			if(second > 2147483648)
				second = 2147483648;
			herodata.LastFreashEatFishCountTime = DateTime.Now.AddSeconds(-second);
			reader.recordEnd ();
			
			// Logs every decoded hero field in one line.
			Common.log("hero: RoleId:"+herodata.RoleId
				+" HeroId:"+herodata.HeroId
				+" HeroName:"+herodata.HeroName
				+" HeroType:"+herodata.HeroType
				+" Level:"+herodata.Level
				+" Extra_Armor_Rating:"+herodata.Extra_Armor_Rating
				+" Extra_Attack_Speed:"+herodata.Extra_Attack_Speed
				+" Extra_Critical_Chance:"+herodata.Extra_Critical_Chance
				+" Extra_Evade_Chance:"+herodata.Extra_Evade_Chance
				+" Extra_Hit_Point:"+herodata.Extra_Hit_Point
				+" Extra_Magic_Damage:"+herodata.Extra_Magic_Damage
				+" Extra_Physical_Damage:"+herodata.Extra_Physical_Damage
				+" Extra_Spell_Resistance:"+herodata.Extra_Spell_Resistance
				+" TodayEatFishCount:"+herodata.TodayEatFishCount
				+ " LastFreashEatFishCountTime:" + herodata.LastFreashEatFishCountTime);
			
			// Each hero's totem list follows its own fields in the stream, so the totems are read
			// before the next hero record.
			int totemnum = reader.getInt();

			herodata.HeroTotemDatas.Clear();
			for(int j=0;j<totemnum;j++)
			{
			  HeroTotemData hero = new HeroTotemData();
				
				reader.recordBegin();
				hero.ToteIndex = reader.getInt();
				hero.TotemType = reader.getInt();
				hero.AdditionalProperties = reader.readString();
			  reader.recordEnd();
				
			herodata.HeroTotemDatas.Add(hero);

			}
				
			//英雄技能信息
			 

			    int skilllivel = reader.getInt();
		       
	            herodata.HeroSkillDatas.Clear();

                // A skill count of zero does not mean an empty list. Three placeholder skills are
                // added instead, with SkillIndex 1, 2 and 3 and Level 0, and no skill records are
                // read.
                if (skilllivel == 0)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        HeroSkillData herosk = new HeroSkillData();
                        herosk.SkillIndex = k + 1;
                        herosk.Level = 0;
                        herodata.HeroSkillDatas.Add(herosk);
                    }
                }
                else
                {
                    for (int k = 0; k < skilllivel; k++)
                    {
                        HeroSkillData herosk = new HeroSkillData();
                        reader.recordBegin();
                        herosk.SkillIndex = reader.getInt();

                        herosk.Level = reader.getInt();
                        reader.recordEnd();
                        herodata.HeroSkillDatas.Add(herosk);
                    }
                }
                 
			
			
			
			//英雄天赋技能信息
			int talent = reader.getInt ();
				
            // Talent is replaced with a new list rather than cleared. Each talent record holds one
            // int.
            herodata.Talent = new List<int>();
                        
             for(int m=0;m<talent;m++)
             {
               reader.recordBegin();
               int tvalue = reader.getInt();
               herodata.Talent.Add(tvalue);
               reader.recordEnd();
             }
			
			

			army_data.herodata.Add (herodata);
		}
		
		Game_Data.pvp_army_data = army_data; 
		
		
		// sugar and salt come after the hero list and are written directly to Game_Data.
		Game_Data.sugar=reader.getInt();
		Game_Data.salt=reader.getInt();

	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action1157:GameAction
{
	private ActionResult actionResult;
	
	public Action1157():base(1157)
	{
		
	}
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends ID. The reply is one int, stored under "DIAMOND".
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		actionResult=new ActionResult();
		actionResult["DIAMOND"]=reader.getInt();//充值的宝石
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}


//(新)IOS 充值系统
public class Action1158:GameAction{
	
	private ActionResult actionResult;

	public Action1158():base(1158)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends the transaction id and signed data as strings. The reply is a single int under
		// "DIAMOND".
		writer.writeString("txid",actionParam.Get<string>("txid"));
		writer.writeString("signdata",actionParam.Get<string>("signdata"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		actionResult=new ActionResult();
		actionResult["DIAMOND"]=reader.getInt();
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//领取每日首充
public class Action1159:GameAction{
	
	private ActionResult actionResult;

	public Action1159():base(1159)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends HeroId as an Int32. No reply fields are read.
		writer.writeInt32("HeroId",actionParam.Get<int>("HeroId"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{

	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//高级月卡
public class Action1160:GameAction
{	
	private ActionResult actionResult;

	public Action1160():base(1160)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends purchaseInfo as a string. The reply is one int under "DIAMOND".
		writer.writeString("purchaseInfo",actionParam.Get<string>("purchaseInfo"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		actionResult=new ActionResult();
		actionResult["DIAMOND"]=reader.getInt();
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//终生会员验证
public class Action1161:GameAction
{
	
	private ActionResult actionResult;

	public Action1161():base(1161){
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends purchaseInfo as a string. No reply fields are read, so GetResponseData returns
		// null.
		writer.writeString("purchaseInfo",actionParam.Get<string>("purchaseInfo"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//获取充值活动数据
public class Action1162:GameAction{
	
	private ActionResult actionResult;
	
	public Action1162():base(1162)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		// Flags arrive as single bytes, and Convert.ToBoolean treats any nonzero byte as true. The
		// bytes and ints are read in the order listed here.
		Game_Data.has_got_first_gift=Convert.ToBoolean(reader.getByte());
		Game_Data.has_growth_plan=Convert.ToBoolean(reader.getByte());
		Game_Data.is_life_vip=Convert.ToBoolean(reader.getByte());
		Game_Data.is_month_vip=Convert.ToBoolean(reader.getByte());
		Game_Data.totem_forge_rate_bouns=reader.getInt();
		Game_Data.offline_reward_bouns=reader.getInt();
		Game_Data.todays_month_vip_reward=Convert.ToBoolean(reader.getByte());
		Game_Data.todays_life_vip_reward=Convert.ToBoolean(reader.getByte());

		// A negative remaining time sets the end time to now. Otherwise the end time is now plus
		// the seconds, so 86400 gives this time tomorrow. The life VIP end time below follows the
		// same rule.
		double temp_vip_end=reader.getDouble();
		if(temp_vip_end<0)
			Game_Data.month_vip_end_time=DateTime.Now;
		else
		    Game_Data.month_vip_end_time=DateTime.Now.AddSeconds(temp_vip_end);
		
		Game_Data.activity_login_day=reader.getInt();
		Game_Data.activity_can_login_today=Convert.ToBoolean(reader.getByte());
		temp_vip_end=reader.getDouble();
		if(temp_vip_end<0)
			Game_Data.life_vip_end_time=DateTime.Now;
		else	
		    Game_Data.life_vip_end_time=DateTime.Now.AddSeconds(temp_vip_end);
		//七日奖励
		Game_Data.qiri_reward.Clear();
		// Seven-day rewards are appended in arrival order, so list position identifies each entry.
		// Each content string is parsed by Game_Data.convert_string_to_item_list.
		int nu=reader.getInt();
		for(int i=0;i<nu;i++)
		{
			reader.recordBegin();
			
			int index=reader.getInt();
			string content=reader.readString();
			reader.recordEnd();
			Game_Data.qiri_reward.Add(Game_Data.convert_string_to_item_list(content));
		}
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//每日签到

//获得每日签到数据
public class Action1163:GameAction{

	private ActionResult actionResult;
	
	public Action1163():base(1163)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		// DayRewardList is rebuilt in two passes: nu empty entries are created first, then the
		// next nu records fill them by position.
		Game_Data.DayRewardList.Clear ();
		int nu=reader.getInt();
		for(int i=0;i<nu;i++)
		{
			DailyReward_Data day_reward=new DailyReward_Data();
			Game_Data.DayRewardList.Add(day_reward);
		}
		
		for(int i=0;i<nu;i++)
		{
			reader.recordBegin ();
			int index=reader.getInt();
			bool sign=Convert.ToBoolean(reader.getByte());
			reader.recordEnd();
			DailyReward_Data day_reward=Game_Data.DayRewardList[i];
			day_reward.index=index;
			day_reward.count=index;
			day_reward.canget=sign;
		}
		
		// The rewarded flags are applied by loop position to the first rewarded_count entries. If
		// rewarded_count is larger than nu, DayRewardList[i] throws ArgumentOutOfRangeException.
		int rewarded_count=reader.getInt();
		for(int i=0;i<rewarded_count;i++)
		{
			reader.recordBegin();
			int index=reader.getInt();
			bool already=Convert.ToBoolean(reader.getByte());
			reader.recordEnd();
			DailyReward_Data day_reward=Game_Data.DayRewardList[i];
			day_reward.rewarded=already;
		}
		
		Game_Data.DayTotalMoney=reader.getInt();
		Game_Data.RechargePayVersion=reader.getInt();
		//每日礼包
		Game_Data.meiri_reward.Clear();
		Game_Data.meiri_condition.Clear();
		nu=reader.getInt();
		for(int i=0;i<nu;i++)
		{
			reader.recordBegin();
			int id=reader.getInt();
			int condition=reader.getInt();
			string content=reader.readString();
			
			reader.recordEnd();
			Game_Data.meiri_condition.Add(condition);
			Game_Data.meiri_reward.Add(Game_Data.convert_string_to_item_list(content));
		}
		
		// danbi_condition and danbi_reward are likewise parallel lists, pairing each required
		// amount with its rewards at the same position.
		Game_Data.danbi_reward.Clear();
		Game_Data.danbi_condition.Clear();
		nu=reader.getInt();
		for(int i=0;i<nu;i++)
		{reader.recordBegin();
			int need_money=reader.getInt();
			string content=reader.readString();
			reader.recordEnd();
			
			Game_Data.danbi_condition.Add(need_money);
			Game_Data.danbi_reward.Add(Game_Data.convert_string_to_item_list(content));
		}
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}


//领取每日礼包
public class Action1164:GameAction{		
	private ActionResult actionResult;

	public Action1164():base(1164)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends ID as an Int32. No reply fields are read.
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{

	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//领取七日奖励
public class Action1165 : GameAction
{	
	private ActionResult actionResult;
	/// <summary>
	/// Remembered in SendParameter so DecodePackage can choose how to read the reply. Only
	/// OrderInfo is written to the server.
	/// </summary>
	private int ID;

	public Action1165():base(1165)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{	
		ID=actionParam.Get<int>("ID");
		writer.writeString("OrderInfo",actionParam.Get<string>("OrderInfo"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		actionResult=new ActionResult();
		// For ID 12 or 13 the reply is an int under "DIAMOND". Any other ID, such as 5, reads a
		// string under "MSG". SendParameter must run first to set ID; otherwise ID is 0 and the
		// string path is taken.
		if(ID==12||ID==13)
		{
			actionResult["DIAMOND"]=reader.getInt();
		}
		else
		{
            actionResult["MSG"] = reader.readString();
		}
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
/// Sends no parameters and reads an order id and a message string into actionResult.
/// </summary>
public class Action1166:GameAction
{	
	private ActionResult actionResult;

	public Action1166():base(1166)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{

	}
	
	protected override void DecodePackage(NetReader reader)
	{
		// Two strings are read in order: the order id first, then the message.
		actionResult=new ActionResult();
		actionResult["ORDER_ID"]=reader.readString();
        actionResult["MSG"] = reader.readString();
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//商会升级
public class Action1200:GameAction
{
	private ActionResult actionResult;

	public Action1200():base(1200)
	{
		
	}
	

		
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends ID as an Int32. The reply is one int under "DIAMOND".
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
		
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult ();
		actionResult ["DIAMOND"] = reader.getInt ();
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}


//宣传功能1300

public class Action1300:GameAction
{
	private ActionResult actionResult;

	public Action1300():base(1300)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends OrderInfo as a string.
		writer.writeString("OrderInfo",actionParam.Get<string>("OrderInfo"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		// The reply's single int is consumed here, and actionResult stays null.
		int r=reader.getInt();
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//IOS充值 1301

public class Action1301:GameAction
{
	private ActionResult actionResult;

	public Action1301():base(1301)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// waresid goes out as an Int32 and price as a string.
		writer.writeInt32("waresid",actionParam.Get<int>("waresid"));
		writer.writeString("price",actionParam.Get<string>("price"));
		
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		
		// The reply string is written to the Unity console and stored under "MSG".
		string ret=reader.readString();
		Debug.Log(ret);
		actionResult=new ActionResult();
		actionResult["MSG"]=ret;
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//请求领取商会节小屋1302

public class Action1302:GameAction
{
	private ActionResult actionResult;

	public Action1302():base(1302)
	{		
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		// The reply holds the seed score, a counted list of sales and then two ints. The second of
		// those ints becomes Game_Data.seed_score_limit.
		int seed_score=reader.getInt();
		Game_Data.seed_score=seed_score;
		
		// score_sales is cleared before the loop, so it holds only this reply's sales. Each sale's
		// items string is parsed by Game_Data.convert_string_to_item_list.
		Game_Data.score_sales.Clear();
		int sale_len=reader.getInt();
		for(int j = 0;j< sale_len;j++)
		{
			reader.recordBegin();
			int id = reader.getInt();
			string items=reader.readString();
			int cost=reader.getInt();
			reader.recordEnd();
			
			Score_Sales sale;
			sale=new Score_Sales();
			sale.id=id;
			sale.cost=cost;
			sale.item=Game_Data.convert_string_to_item_list(items);
			Game_Data.score_sales.Add(sale);
		}
		
		int limit_sale_number=reader.getInt();
		int library_limit=reader.getInt();
		Game_Data.seed_score_limit=library_limit;
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//兑换商会节商品1303
public class Action1303:GameAction
{	
	private ActionResult actionResult;

	public Action1303():base(1303)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends ID as an Int32. No reply fields are read.
		writer.writeInt32("ID",actionParam.Get<int>("ID"));

	}
	
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//2000以上背包系统

public class Action2001:GameAction{
	
	private ActionResult  actionResult;

	public Action2001():base(2001)
	{
		
	}
	
	
	/// <summary>
	/// Sends no parameters and reads no reply, so GetResponseData returns null.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//使用道具
public class Action2002:GameAction
{
	private ActionResult actionResult;

	public Action2002():base(2002)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends the item ID and Count as Int32 values. No reply fields are read.
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
		writer.writeInt32("Count",actionParam.Get<int>("Count"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//合成道具
public class Action2003:GameAction
{
	private ActionResult actionResult;

	public Action2003():base(2003)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends the item ID and Count as Int32 values, in the same layout as Action2002.
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
		writer.writeInt32("Count",actionParam.Get<int>("Count"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//出售道具
public class Action2004:GameAction
{
	private ActionResult actionResult;

	public Action2004():base(2004)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{		
		// Sends the item ID and Count as Int32 values. No reply fields are read.
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
		writer.writeInt32("Count",actionParam.Get<int>("Count"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

//购买道具
public class Action2005:GameAction
{
	private ActionResult actionResult;

	public Action2005():base(2005)
	{
		
	}
	
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends the item ID and Count as Int32 values. No reply fields are read, so actionResult
		// stays null.
		writer.writeInt32("ID",actionParam.Get<int>("ID"));
		writer.writeInt32("Count",actionParam.Get<int>("Count"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
