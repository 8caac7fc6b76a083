/*
 * Reads a row's index plus its TaskItem and TaskReward cells, both kept as raw text with no
 * splitting or numeric conversion here.
 */
using UnityEngine;
using Model.ConstDefine;

public class RiverGodTask_Data : Csv_Data
{
    public string TaskItem { get; set; }
    public string TaskReward { get; set; }
    public override void parse_with_string(string data_string)
    {
        string[] str_list = data_string.Split(',');
        index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
        TaskItem = str_list[Csv_Data.value_index["TaskItem"]];
        TaskReward = str_list[Csv_Data.value_index["TaskReward"]];
    }
}
