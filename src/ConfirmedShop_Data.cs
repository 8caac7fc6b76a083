/// <summary>
/// A good the shop always sells; an Id of 501 or more is a seed (a plant id).
/// </summary>
public class ConfirmedShop_Data : Csv_Data
{
	public int Id { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split(',');
		index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		Id = index;
	}
}
