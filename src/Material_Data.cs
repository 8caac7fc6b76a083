/*
 * Parses one comma-separated material row into this record. Each field is looked up by its header
 * name through Csv_Data.value_index.
 */
using UnityEngine;
using Model.ConstDefine;
using System;

public class Material_Data : Csv_Data_With_Sort_Index
{
    public int icon_index { get; set; }
    public int sell_price { get; set; }
    public int faith_rate { get; set; }
    public string name_key { get; set; }
    public int quality { get; set; }
    public string price { get; set; }
    public bool is_rubbish { get; set; }

    public override void parse_with_string(string data_string)
    {
		string[] str_list = data_string.Split (','); 
		index		  = int.Parse (str_list [Csv_Data.value_index ["Index"]]);
        sort_index    = int.Parse(str_list[Csv_Data.value_index["Sort_Index"]]);
		icon_index	  = int.Parse (str_list [Csv_Data.value_index ["Icon_Index"]]);
		sell_price	  = int.Parse (str_list [Csv_Data.value_index ["Sell_Price"]]);
		faith_rate	  = int.Parse (str_list [Csv_Data.value_index ["Faith_Rate"]]);
		// name_key comes from the Material_Key column, not from a Name_Key column as in the item
		// table.
		name_key	  = str_list [Csv_Data.value_index ["Material_Key"]];
		quality		  = int.Parse (str_list [Csv_Data.value_index ["Quality"]]);
		price		  = str_list [Csv_Data.value_index ["Price"]];
		// Only the exact text "TRUE" marks the material as rubbish; any other cell gives false.
		is_rubbish	  = str_list [Csv_Data.value_index ["Is_Rubbish"]] == "TRUE";
    }
}
