using UnityEngine;

/// <summary>
/// A clickable UI object: onClick fires with the clicked object. With press_feedback the object
/// shrinks while pressed. The engine stand-in has no pointer input: OnPointerClick is the click.
/// </summary>
public class MyButton : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;
	public bool press_feedback;

	public static MyButton Get(GameObject go)
	{
		MyButton button = go.GetComponent<MyButton>();
		return button != null ? button : go.AddComponent<MyButton>();
	}

	public void OnPointerDown()
	{
		if (press_feedback) {
			Common.btn_pressed_without_sound(gameObject);
		}
	}

	public void OnPointerUp()
	{
		if (press_feedback) {
			Common.btn_unpressed(gameObject);
		}
	}

	public void OnPointerClick()
	{
		if (onClick != null) {
			onClick(gameObject);
		}
	}
}
