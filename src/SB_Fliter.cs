using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// The word filter for names the player types: banned words, and the characters a name may hold
/// (letters, digits, underscore and Chinese characters).
/// </summary>
public class SB_Fliter
{
	static SB_Fliter instance;

	List<string> dirty_words = new List<string> { "admin", "fuck", "shit", "管理员", "客服", "官方", "法轮" };

	public static SB_Fliter ins()
	{
		if (instance == null) {
			instance = new SB_Fliter();
		}
		return instance;
	}

	// 含有屏蔽词返回true
	public bool check_dirty_speech(string str)
	{
		string lower = str.ToLowerInvariant();
		foreach (string word in dirty_words) {
			if (lower.Contains(word)) {
				return true;
			}
		}
		return false;
	}

	// 只含合法字符返回true
	public static bool CheckStrMatch(string str)
	{
		return Regex.IsMatch(str, "^[a-zA-Z0-9_\u4e00-\u9fa5]+$");
	}
}
