using UnityEngine;

/// <summary>
/// Reads the index and raw Reward text from a row, and leaves the inherited sort_index untouched.
/// </summary>
public class Sign_Data : Csv_Data_With_Sort_Index
{
    public string Reward { get; set; }
    public override void parse_with_string(string data_string)
    {
        string[] str_list = data_string.Split(',');
        index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
        Reward = str_list[Csv_Data.value_index["Reward"]];
    }
}
