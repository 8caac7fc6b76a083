using System.Collections.Generic;

/// <summary>
/// A row of a CSV table. value_index maps the column names of the table being loaded to their
/// positions.
/// </summary>
public abstract class Csv_Data
{
	public static Dictionary<string, int> value_index = new Dictionary<string, int>();

	public int index { get; set; }

	public abstract void parse_with_string(string data_string);
}
