using UnityEngine;

/// <summary>
/// A clickable UI object: onClick fires with the clicked object. The engine stand-in has no
/// pointer input: OnPointerClick is the click.
/// </summary>
public class MyButton : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static MyButton Get(GameObject go)
	{
		MyButton button = go.GetComponent<MyButton>();
		return button != null ? button : go.AddComponent<MyButton>();
	}

	public void OnPointerClick()
	{
		if (onClick != null) {
			onClick(gameObject);
		}
	}
}
