/*
 * Turns one comma-separated map-area row into this record, keyed by stage and difficulty. Each
 * column is looked up by its header name through Csv_Data.value_index.
 */
using UnityEngine;
using Model.ConstDefine;

public class Map_Area_Data : Csv_Data_With_Map_Index
{
    public int terrain { get; set; }
    public int search_time { get; set; }
    public int gold_per_hour { get; set; }
    public int exp_per_hour { get; set; }
    public int reinforce_index { get; set; }
    public string tips { get; set; }

    public override void parse_with_string(string data_string)
    {
		string[] str_list = data_string.Split (','); 
        index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		stage_index   = int.Parse (str_list [Csv_Data.value_index ["Stage_Index"]]);
		diff_index	  = int.Parse (str_list [Csv_Data.value_index ["Difficulty_Index"]]);
		terrain		  = int.Parse (str_list [Csv_Data.value_index ["Terrain"]]);
		search_time	  = int.Parse (str_list [Csv_Data.value_index ["Search_Time"]]);
		gold_per_hour = int.Parse (str_list [Csv_Data.value_index ["Drops_ByHours_Gold"]]);
		exp_per_hour  = int.Parse (str_list [Csv_Data.value_index ["Drops_ByHours_Exp"]]);

		// Reinforce and Tips are read only for the kWideA channel. On any other channel,
		// reinforce_index stays 0 and tips stays null, so those columns need not exist in that
		// channel's table.
		if (GameSetting.CHANNEL_TYPE == Define.Channel_Type.kWideA) {
			reinforce_index = int.Parse (str_list [Csv_Data.value_index ["Reinforce"]]);
			tips =          str_list [Csv_Data.value_index ["Tips"]];
		}
    }
}
