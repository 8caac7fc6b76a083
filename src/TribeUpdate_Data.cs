/*
 * Parses a row into its index and integer Level, and keeps the PassLevel and Res cells as raw
 * text.
 */
using UnityEngine;
using Model.ConstDefine;

public class TribeUpdate_Data : Csv_Data
{
	public int Level;
	public string PassLevel;
	public string Res;
	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split (','); 
		index			= int.Parse (str_list [Csv_Data.value_index ["Index"]]);
		Level			= int.Parse (str_list [Csv_Data.value_index ["Level"]]);
		PassLevel		= str_list [Csv_Data.value_index ["PassLevel"]];
		Res				= str_list [Csv_Data.value_index ["Res"]];
	}
}
