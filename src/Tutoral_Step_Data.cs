/*
 * Parses one tutorial step row into flags, indices and three screen positions. Each position cell
 * holds two '|'-separated integers, which are turned into a Vector2.
 */
using UnityEngine;
using Model.ConstDefine;
using System.Collections.Generic;

public class Tutoral_Step_Data : Csv_Data
{
	public string des_key													{ get; set; }
	public int info_pos														{ get; set; }
	public Vector2 finger_pos												{ get; set; }
	public Vector2 top_left													{ get; set; }
	public Vector2 bottom_right												{ get; set; }
	public int full_screen													{ get; set; }
	public int need_finger													{ get; set; }
	public int need_click													{ get; set; }
	public int menu_index													{ get; set; }
	public int headicon_type												{ get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split (','); 
		// The headers here are lowercase, such as "des_key" and "need_finger", so the table's
		// column names must match that case exactly.
		index 		= int.Parse (str_list [Csv_Data.value_index ["Index"]]);
		des_key		= str_list [Csv_Data.value_index ["des_key"]];
		need_finger = int.Parse (str_list [Csv_Data.value_index ["need_finger"]]);
		need_click = int.Parse (str_list [Csv_Data.value_index ["need_click"]]);
		info_pos 	= int.Parse (str_list [Csv_Data.value_index ["info_pos"]]);
		full_screen	= int.Parse (str_list [Csv_Data.value_index ["full_screen"]]);
		menu_index	= int.Parse (str_list [Csv_Data.value_index ["menu_index"]]);
		headicon_type= int.Parse (str_list [Csv_Data.value_index ["headicon_type"]]);
		// For example, "120|-40" gives Vector2(120, -40). Values past the second are ignored, and
		// fewer than two throw when the list is indexed.
		List<int> finger_pos_list = String_Tool.prase_to_int_list (str_list [Csv_Data.value_index ["finger_pos"]], '|');
		finger_pos 	= new Vector2 (finger_pos_list [0],finger_pos_list[1]);
		List<int> top_left_list = String_Tool.prase_to_int_list (str_list [Csv_Data.value_index ["top_left"]], '|');
		top_left 	= new Vector2 (top_left_list [0],top_left_list[1]);
		List<int> bottom_right_list = String_Tool.prase_to_int_list (str_list [Csv_Data.value_index ["bottom_right"]], '|');
		bottom_right= new Vector2 (bottom_right_list [0],bottom_right_list[1]);
	}
}
