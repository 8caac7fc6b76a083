/// <summary>
/// A black-market good: each buy raises its price by Increase percent.
/// </summary>
public class BlackMarket_Data : Csv_Data
{
	public int increase { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split(',');
		index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		increase = int.Parse(str_list[Csv_Data.value_index["Increase"]]);
	}
}
