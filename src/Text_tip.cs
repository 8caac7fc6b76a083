using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating text tip that removes itself after the given time.
/// </summary>
public class Text_tip : MonoBehaviour
{
	public Text tip_text;
	float time_left;

	public void init(string msg, float seconds)
	{
		tip_text.text = msg;
		time_left = seconds;
	}

	void Update()
	{
		time_left -= Time.deltaTime;
		if (time_left <= 0) {
			Destroy(gameObject);
		}
	}
}
