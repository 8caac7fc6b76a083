using UnityEngine;
using Model.ConstDefine;
using System.Collections.Generic;

public class Monster_Pool_Data : Csv_Data
{
    public List<int> monster_list{ get; set; }

    public override void parse_with_string(string data_string)
    {
		string[] str_list = data_string.Split (','); 
        index       = int.Parse(str_list[Csv_Data.value_index["Index"]]);
        // The Monster_List cell holds '|'-separated entries, not comma-separated ones.
        monster_list= String_Tool.prase_to_int_list(str_list[Csv_Data.value_index["Monster_List"]], '|');
    }
}
