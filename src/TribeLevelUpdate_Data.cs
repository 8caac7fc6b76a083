/*
 * Parses a row into its index and an integer Prosperity value, both found by column header name.
 */
using UnityEngine;
using Model.ConstDefine;

public class TribeLevelUpdate_Data : Csv_Data
{
	public int Prosperity;
	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split (','); 
		index 	= int.Parse (str_list [Csv_Data.value_index ["Index"]]);
		Prosperity	= int.Parse (str_list [Csv_Data.value_index ["Prosperity"]]);
	}
}
