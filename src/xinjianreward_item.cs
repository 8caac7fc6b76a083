using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One attachment icon of an opened mail: its picture and count.
/// </summary>
public class xinjianreward_item : MonoBehaviour
{
	public Image itemIcon;

	public Text countText;
}
