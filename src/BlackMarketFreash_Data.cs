/// <summary>
/// The price "gold|diamond" of the black market's n-th refresh of the day.
/// </summary>
public class BlackMarketFreash_Data : Csv_Data
{
	public string price { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split(',');
		index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		price = str_list[Csv_Data.value_index["Price"]];
	}
}
