/*
 * Holds an item icon, a name text and a count text.
 */
using UnityEngine;
using UnityEngine.UI;

public class battle_item_element : MonoBehaviour {

	public Image item_icon ;
	public Text name_text ;
	public Text count_text ;
}
