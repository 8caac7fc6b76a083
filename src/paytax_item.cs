/*
 * Holds one tax entry's icon, count, selection marker, id and count.
 */
using UnityEngine;
using UnityEngine.UI;

public class paytax_item : MonoBehaviour
{
	public Image iconImg;

	public Text countText;

	public GameObject SelectObj;

	[HideInInspector]
	public int id;

	[HideInInspector]
	public int count;
}
