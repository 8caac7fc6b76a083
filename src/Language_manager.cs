using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's texts by type and key, read on first use from StreamingAssets/language.csv
/// (Type,Key,Value; the value may hold commas). A missing key reads as the key itself.
/// Inserted parameters replace {0}, {1}, ... in order.
/// </summary>
public static class Language_manager
{
	static Dictionary<string, string> texts;

	public static string get_value(Define.string_type type, string key)
	{
		if (texts == null) {
			texts = new Dictionary<string, string>();
			string[] lines = File.ReadAllLines(Application.streamingAssetsPath + "/language.csv");
			for (int i = 1; i < lines.Length; i++) {
				string[] parts = lines[i].Split(new char[] { ',' }, 3);
				if (parts.Length == 3) {
					texts[parts[0] + "," + parts[1]] = parts[2];
				}
			}
		}
		string value;
		return texts.TryGetValue(type + "," + key, out value) ? value : key;
	}

	public static string get_value_with_inserted_parameter_value(Define.string_type type, string key, string value)
	{
		return get_value(type, key).Replace("{0}", value);
	}

	public static string get_value_with_inserted_parameter(Define.string_type type, string key, List<string> args)
	{
		string text = get_value(type, key);
		for (int i = 0; i < args.Count; i++) {
			text = text.Replace("{" + i + "}", args[i]);
		}
		return text;
	}
}
