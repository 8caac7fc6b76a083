/*
 * Parses a row into its index, a type string and an integer step, using the lowercase headers
 * "type" and "step".
 */
using UnityEngine;
using Model.ConstDefine;

public class Tutoral_Data : Csv_Data
{
	public string type														{ get; set; }
	public int step															{ get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split (','); 
		index = int.Parse (str_list [Csv_Data.value_index ["Index"]]);
		type	= str_list [Csv_Data.value_index ["type"]];
		step  = int.Parse (str_list [Csv_Data.value_index ["step"]]);
	}

}
