/// <summary>
/// A CSV row that also carries a stage_index and a diff_index.
/// </summary>
public abstract class Csv_Data_With_Map_Index : Csv_Data
{
	public int stage_index { get; set; }
	public int diff_index { get; set; }
}
