/*
 * Splits a separated string into integers, giving an empty list for "".
 */
using System.Collections.Generic;

public static class String_Tool
{
	// "1|2|3" -> [1,2,3]; "" -> []
	public static List<int> prase_to_int_list(string data_string, char separator)
	{
		List<int> ret = new List<int>();
		if (data_string.Length <= 0) {
			return ret;
		}
		foreach (string a in data_string.Split(separator)) {
			// Each piece must parse as an int, otherwise int.Parse throws.
			ret.Add(int.Parse(a));
		}
		return ret;
	}
}
