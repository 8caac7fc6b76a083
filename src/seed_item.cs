/*
 * Holds a seed entry's id, icon and count label.
 */
using UnityEngine;
using UnityEngine.UI;

public class seed_item : MonoBehaviour
{
	[HideInInspector]
	public int seed_id;

	public Image iconImg;

	public Text countText;
}
