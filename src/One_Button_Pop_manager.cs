using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An information popup with one button.
/// </summary>
public class One_Button_Pop_manager : MonoBehaviour
{
	public Text title_text;
	public Text content_text;
	public Text button_text;

	public void init(string title, string content, string button, int type)
	{
		title_text.text = title;
		content_text.text = content;
		button_text.text = button;
	}
}
