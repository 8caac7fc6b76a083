/*
 * Holds one map entry's icon, name, selection and lock markers, attack text and map id.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_item : MonoBehaviour
{
	public Image map_icon;

	public Text map_name;

	public GameObject select;

	public GameObject locked;

	public Text attackText;

	[HideInInspector]
	public int map_id;
}
