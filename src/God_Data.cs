/// <summary>
/// A god (relic) type. Passive_Buff is the key of its effects in ResourcesManager.attackActionDatas.
/// </summary>
public class God_Data : Csv_Data_With_Sort_Index
{
	public int icon_index { get; set; }
	public int passive_buff { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split(',');
		index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		sort_index = int.Parse(str_list[Csv_Data.value_index["Sort_Index"]]);
		icon_index = int.Parse(str_list[Csv_Data.value_index["Icon_Index"]]);
		passive_buff = int.Parse(str_list[Csv_Data.value_index["Passive_Buff"]]);
	}
}
