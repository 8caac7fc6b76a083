/*
 * Parses one plant row into this record. Cells are found by header name, and numeric fields go
 * through int.Parse.
 */
using UnityEngine;
using Model.ConstDefine;
using System.Collections.Generic;

public class Plant_Data : Csv_Data
{
    public int icon_index { get; set; }
    public List<int> icon_list { get; set; }
    public string name_key { get; set; }
    /// <summary>
    /// sprice and harvest keep the raw cell text; nothing here splits or converts them.
    /// </summary>
    public string sprice { get; set; }
    public int grow_time { get; set; }
    public string harvest { get; set; }
    public int quality { get; set; }

    public override void parse_with_string(string data_string)
    {
        string[] str_list   = data_string.Split(',');
        index               = int.Parse(str_list[Csv_Data.value_index["Index"]]);
        icon_index          = int.Parse(str_list[Csv_Data.value_index["Icon_Index"]]);
        // icon_list comes from a separate Icon_List cell split on '|', independent of the single
        // icon_index.
        icon_list           = String_Tool.prase_to_int_list(str_list[Csv_Data.value_index["Icon_List"]], '|');
        name_key            = str_list[Csv_Data.value_index["Name_Key"]];
        sprice              = str_list[Csv_Data.value_index["Sprice"]];
        grow_time           = int.Parse(str_list[Csv_Data.value_index["Grow_time"]]);
        harvest             = str_list[Csv_Data.value_index["Harvest"]];
        quality             = int.Parse(str_list[Csv_Data.value_index["Quality"]]);
    }
}
