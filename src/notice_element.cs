/*
 * Holds a notice entry's title, date and its index in the notice list.
 */
using UnityEngine;
using UnityEngine.UI;

public class notice_element : MonoBehaviour
{
	public Text title;

	public Text date;

	public int notice_index { get; set; }
}
