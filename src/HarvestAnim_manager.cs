using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what a seed purchase brought, then hides itself.
/// </summary>
public class HarvestAnim_manager : MonoBehaviour
{
	public Text info_text;
	public float show_seconds = 2f;
	float time_left;

	public void init(string msg, bool flag)
	{
		info_text.text = msg;
		time_left = show_seconds;
	}

	void Update()
	{
		time_left -= Time.deltaTime;
		if (time_left <= 0) {
			gameObject.SetActive(false);
		}
	}
}
