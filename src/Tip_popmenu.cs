using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A confirm popup: title, message and a confirm button that closes it and runs sure_click.
/// </summary>
public class Tip_popmenu : MonoBehaviour
{
	public Text title_text;
	public Text content_text;
	public System.Action sure_click;

	public void init(string title, string content)
	{
		title_text.text = title;
		content_text.text = content;
	}

	public void sure()
	{
		Define.UI_Root_mngr.close_popmenu();
		if (sure_click != null) {
			sure_click();
		}
	}
}
