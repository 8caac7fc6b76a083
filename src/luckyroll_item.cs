/*
 * Holds the icon, count label and item index for one lucky-roll entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class luckyroll_item : MonoBehaviour
{
	public Image item_icon;

	public Text countText;

	[HideInInspector]
	public int item_index;
}
