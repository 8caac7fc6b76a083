/*
 * Turns one fish-table row into typed fields, finding each column through Csv_Data.value_index.
 * Price stays raw "gold|diamond" text, while the bonus column is split into a dictionary keyed by
 * attribute.
 */
using System.Collections.Generic;

/// <summary>
/// A fish. Attribute_Bouns holds the 8 bonuses "a|b|..." in Attribute_type order that eating it
/// gives; Price is "gold|diamond".
/// </summary>
public class Fish_Data : Csv_Data_With_Sort_Index
{
	public int icon_index { get; set; }
	public int quality { get; set; }
	public string name_key { get; set; }
	public string price { get; set; }
	public Dictionary<Define.Attribute_type, int> attribute_bouns { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split(',');
		index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		sort_index = int.Parse(str_list[Csv_Data.value_index["Sort_Index"]]);
		icon_index = int.Parse(str_list[Csv_Data.value_index["Icon_Index"]]);
		quality = int.Parse(str_list[Csv_Data.value_index["Quality"]]);
		name_key = str_list[Csv_Data.value_index["Name_Key"]];
		price = str_list[Csv_Data.value_index["Price"]];
		List<int> values = String_Tool.prase_to_int_list(str_list[Csv_Data.value_index["Attribute_Bouns"]], '|');
		attribute_bouns = new Dictionary<Define.Attribute_type, int>();
		for (int i = 0; i < values.Count; i++) {
			// Values map by position, so "0|0|5|..." gives Critical_Chance, the third
			// Attribute_type, a bonus of 5.
			attribute_bouns.Add((Define.Attribute_type)i, values[i]);
		}
	}
}
