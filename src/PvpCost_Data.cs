/*
 * Parses a row into its index and an integer cost from the Cost column.
 */
using UnityEngine;
using Model.ConstDefine;

public class PvpCost_Data : Csv_Data
{
	public int cost;
	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split (','); 
		index 		   = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		cost		   = int.Parse (str_list [Csv_Data.value_index ["Cost"]]);
	}
}
