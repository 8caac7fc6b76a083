/// <summary>
/// The effects of a passive buff at one level: EffectValues holds "buffIndex_amount;..." .
/// </summary>
public class AttackAction_Data : Csv_Data
{
	public int level { get; set; }
	public string[] effectValues { get; set; }

	public override void parse_with_string(string data_string)
	{
		string[] str_list = data_string.Split(',');
		index = int.Parse(str_list[Csv_Data.value_index["Index"]]);
		level = int.Parse(str_list[Csv_Data.value_index["Level"]]);
		effectValues = str_list[Csv_Data.value_index["EffectValues"]].Split(';');
	}
}
