/*
 * Holds one server list entry: state icon and text, selection marker, stop flag and message, id.
 */
using UnityEngine;
using UnityEngine.UI;

public class server_select_item : MonoBehaviour
{
	public Image stateImg;

	public Text severNameText;

	public Text stateText;

	public GameObject selectObg;

	public bool IsStop;

	public string StopContent;

	[HideInInspector]
	public int id;
}
