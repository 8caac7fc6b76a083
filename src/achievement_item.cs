/*
 * Holds icon, name and info texts, a button and a mask.
 */
using UnityEngine;
using UnityEngine.UI;
public class achievement_item : MonoBehaviour {

	public Image iconImg;
	public Text nameText;
	public Text infoText;

	public GameObject button;
	public GameObject mask;
 

}
