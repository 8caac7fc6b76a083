/*
 * Parses a row into its index and an integer Cost read from the Cost column.
 */
using UnityEngine;
using Model.ConstDefine;

public class Riad_Data : Csv_Data
{
	public int     Cost;

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split (','); 
		index 		   = int.Parse(str_list[Csv_Data.value_index["Index"]]);
        Cost           = int.Parse(str_list[Csv_Data.value_index["Cost"]]);
    }

}
