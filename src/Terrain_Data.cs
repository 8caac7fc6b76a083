/*
 * Parses one terrain row into layer, depth, speed and axis factors, plus a list of paths taken
 * from a '|'-separated cell. loop_length is then derived from that list.
 */
using UnityEngine;
using Model.ConstDefine;
using System.Collections.Generic;

public class Terrain_Data : Csv_Data
{
	public int layer													{ get; set; }
	public int depth													{ get; set; }
	public float natural_speed											{ get; set; }
	public float x_factor												{ get; set; }
	public float y_factor												{ get; set; }
	public List<string> path_list										{ get; set; }
    public int loop_length                                              { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split (','); 
		index 			= int.Parse (str_list [Csv_Data.value_index ["Index"]]);
		layer			= int.Parse (str_list [Csv_Data.value_index ["Layer"]]);
		depth			= int.Parse (str_list [Csv_Data.value_index ["Depth"]]);
		natural_speed	= float.Parse (str_list [Csv_Data.value_index ["Natural_Speed"]]);
		x_factor		= float.Parse (str_list [Csv_Data.value_index ["X_Factor"]]);
		y_factor		= float.Parse (str_list [Csv_Data.value_index ["Y_Factor"]]);
		path_list		= new List<string> (str_list [Csv_Data.value_index ["Path_List"]].Split ('|'));
        // loop_length is the last index of path_list. For example, "a|b|c" gives 2. An empty cell
        // still splits into one empty entry, so it gives 0.
        loop_length     = path_list.Count - 1;
	}
}
