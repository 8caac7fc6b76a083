/// <summary>
/// A CSV row with a sort_index, which its subclasses fill while parsing.
/// </summary>
public abstract class Csv_Data_With_Sort_Index : Csv_Data
{
	public int sort_index { get; set; }
}
