/// <summary>
/// A diamond pack: a row of the diamondshop table and the value of Game_Data.shop_diamon.
/// </summary>
public class DiamondShop_Data : Csv_Data
{
	public int id;
	public int count;
	public string detail;
	public int cost;
	public bool isFirst;
	public int first_reward;

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split(',');
		index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		id = index;
		count = int.Parse(str_list[Csv_Data.value_index["Count"]]);
		first_reward = int.Parse(str_list[Csv_Data.value_index["First_Reward"]]);
	}
}
