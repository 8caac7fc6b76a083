using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lucky-roll screen, opened by Op_menu_manager with 1129's reply: the free rolls left, the
/// prizes' content text and the price of a roll.
/// </summary>
public class LuckyRoll_menu_manager : MonoBehaviour
{
	public Text free_count_text;
	public Text cost_text;

	[HideInInspector]
	public int free_count;
	[HideInInspector]
	public string award_content;
	[HideInInspector]
	public int cost;

	public void init(int _free_count, string _award_content, int _cost, int _mode)
	{
		free_count = _free_count;
		award_content = _award_content;
		cost = _cost;
		free_count_text.text = free_count.ToString();
		cost_text.text = cost.ToString();
	}
}
