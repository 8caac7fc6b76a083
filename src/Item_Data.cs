/*
 * Parses one comma-separated row of the item table into this record. Each field is found by its
 * column header through Csv_Data.value_index, so the column order in the file does not matter.
 */
using UnityEngine;
using Model.ConstDefine;
using System;

public class Item_Data : Csv_Data_With_Sort_Index
{
    public string price { get; set; }
    public string name_key { get; set; }
    public int icon_index { get; set; }
    public int Quality { get; set; }
    public int Shop_Count { get; set; }
    public bool can_use_in_bag { get; set; }
    public int clan_point { get; set; }

    public override void parse_with_string(string data_string)
    {
		string[] str_list = data_string.Split (','); 
		index		  = int.Parse (str_list [Csv_Data.value_index ["Index"]]);
		sort_index	  = int.Parse (str_list [Csv_Data.value_index ["Sort_Index"]]);
		name_key	  = str_list [Csv_Data.value_index ["Name_Key"]];
		// price is kept as the raw cell text and is not parsed into a number.
		price		  = str_list [Csv_Data.value_index ["Price"]];
		icon_index	  = int.Parse (str_list [Csv_Data.value_index ["IconIndex"]]);
        Quality       = int.Parse(str_list[Csv_Data.value_index["Quality"]]);
        Shop_Count = int.Parse(str_list[Csv_Data.value_index["Shop_Count"]]);
        // Only a cell that is exactly "TRUE" gives true; "true", "1" or an empty cell all give
        // false.
        can_use_in_bag = str_list[Csv_Data.value_index["Can_Directly_Use"]] == "TRUE";

        clan_point = int.Parse(str_list[Csv_Data.value_index["TradePoint"]]);
    }
}
