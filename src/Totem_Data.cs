/*
 * Parses one totem row into its class, level, upgrade target, prices, name key, fight power and
 * trade points. It also expands the Bouns cell into a list of Totem_Bouns pairs through
 * convert_string_to_bouns_list.
 */
using UnityEngine;
using Model.ConstDefine;
using System.Collections.Generic;

public class Totem_Data : Csv_Data
{
    //图腾的类型:自然,墨家等等...;
    public int totem_class                                              { get; set; }
    public int totem_level                                              { get; set; }
    public int upgrade_to   { get; set; }
	public int icon_index																{ get; set; }
	public int sell_price																{ get; set; }
	public int forge_price																{ get; set; }
	public string name_key																{ get; set; }
	public List<Totem_Bouns> bouns														{ get; set; }
	public string price																	{ get; set; }
    public int fight_power{ get; set; }//战力;
    public int clan_point { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split (','); 
		index 			= int.Parse (str_list [Csv_Data.value_index ["Index"]]);
		totem_class 	= int.Parse (str_list [Csv_Data.value_index ["Totem_Class"]]);
        totem_level     = int.Parse(str_list[Csv_Data.value_index["Totem_Level"]]);
        upgrade_to      = int.Parse(str_list[Csv_Data.value_index["Upgrade_To"]]);

		icon_index		= int.Parse (str_list [Csv_Data.value_index ["Icon_Index"]]);
		sell_price		= int.Parse (str_list [Csv_Data.value_index ["Sell_Price"]]);
		forge_price		= int.Parse (str_list [Csv_Data.value_index ["Forge_Price"]]);
		// name_key is read from the Totem_Key column.
		name_key		= str_list [Csv_Data.value_index ["Totem_Key"]];
		bouns			= convert_string_to_bouns_list(str_list [Csv_Data.value_index ["Bouns"]]);
		// This header is lowercase "price", so the lookup only matches a column spelled exactly
		// that way.
		price			= str_list [Csv_Data.value_index ["price"]];
        fight_power     = int.Parse(str_list[Csv_Data.value_index["Fight_Power"]]);
        // clan_point is read from the TradePoint column.
        clan_point = int.Parse(str_list[Csv_Data.value_index["TradePoint"]]);
    }

    /// <summary>
    /// Expects '|'-separated pairs written as type_value. For example, "2_50|5_10" gives (2, 50)
    /// and (5, 10). An empty cell gives an empty list rather than null.
    /// </summary>
    private List<Totem_Bouns> convert_string_to_bouns_list(string data_str)
    {
        List<Totem_Bouns> ret = new List<Totem_Bouns>();
        if (data_str.Length > 0)
        {
            string[] str_list = data_str.Split('|');
            foreach (string a in str_list)
            {
                Totem_Bouns bouns_data = new Totem_Bouns();
                // A pair without '_' leaves bouns with one element, so reading bouns[1] throws
                // IndexOutOfRangeException.
                string[] bouns = a.Split('_');
                bouns_data.bouns_type = int.Parse(bouns[0]);
                bouns_data.value = int.Parse(bouns[1]);
                ret.Add(bouns_data);
            }
        }
        return ret;
    }
}

/// <summary>
/// One bonus entry: a type code and an integer amount, taken from a single underscore-separated
/// pair.
/// </summary>
public class Totem_Bouns
{   
    public int bouns_type { get; set; }
    public int value { get; set; }
}
