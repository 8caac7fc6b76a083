/*
 * Parses one skill row into this record. Optional cells are checked for emptiness before parsing,
 * so they default instead of throwing. is_passive then answers from the parsed passive list.
 */
using UnityEngine;
using Model.ConstDefine;
using System.Collections.Generic;

public class Skill_Data : Csv_Data
{
    public string name_key { get; set; }
	/// <summary>
	/// Built on every read from name_key. For example, name_key "Fire" gives "show_text_fire".
	/// </summary>
	public string show_text_key{ 
		get{ 
			return "show_text_" + name_key.ToLower ();
		}
	}
    public int icon_index              { get; set; }
    public List<int> passive_List { get; set; }
    public int action_index { get; set; }
    public List<int> action_rate { get; set; }
    public List<string> des_data { get; set; }//只管好自己UI上的格式化填数据;其余由GameServer服务器公式计算，再返回待填充后的字符串;
    public List<int> fight_power { get; set; }//战力;

    public override void parse_with_string(string data_string)
    {
		string[] str_list = data_string.Split (','); 
		index		   = int.Parse (str_list [Csv_Data.value_index ["Index"]]);
		name_key	   = str_list [Csv_Data.value_index ["Name_Key"]];
		icon_index	   = int.Parse (str_list [Csv_Data.value_index ["Icon_Index"]]);
		// An empty Passive_List cell gives an empty list rather than null, which is_passive relies
		// on.
		if (str_list [Csv_Data.value_index ["Passive_List"]].Length > 0)
        {
			passive_List   = String_Tool.prase_to_int_list (str_list [Csv_Data.value_index ["Passive_List"]], '|');
        }
        else
        {
            passive_List = new List<int>();
        }
		// An empty Action_Index cell leaves action_index at 0, and an empty Action_Rate cell
		// leaves action_rate unset, which is null on a new object.
		if (str_list [Csv_Data.value_index ["Action_Index"]].Length > 0) {
			action_index   = int.Parse (str_list [Csv_Data.value_index ["Action_Index"]]);
		}
		if (str_list [Csv_Data.value_index ["Action_Rate"]].Length > 0) {
		    action_rate	   = String_Tool.prase_to_int_list   (str_list [Csv_Data.value_index ["Action_Rate"]], '|');
		}
        string des_str = str_list [Csv_Data.value_index ["Des"]];
        if (des_str.Length > 0)
        {
            // Des splits on ';' rather than '|'. For example, "a;b" gives two strings, and an
            // empty cell gives an empty list.
            des_data = new List<string>(des_str.Split(';'));
        }
        else
        {
            des_data = new List<string>();
        }
        // Fight_Power has no emptiness check, unlike the cells above.
        fight_power = String_Tool.prase_to_int_list(str_list[Csv_Data.value_index["Fight_Power"]], '|');
    }

    /// <summary>
    /// Returns true when passive_List holds at least one entry. passive_List is null until
    /// parse_with_string has run.
    /// </summary>
    public bool is_passive()
    {
        if (passive_List.Count>0)
        {
            return true;
        }
        return false;
    }


}
