/*
 * Holds one PvP opponent entry: portrait, name, rank, attack, buttons, result markers, name and
 * id.
 */
using UnityEngine;
using UnityEngine.UI;

public class pvp_item : MonoBehaviour
{
	public Image icon_img;

	public Text NameText;

	public Text RankText;

	public Text attack_text;

	public GameObject Button_Challenge;

	public GameObject Button_Add;

	public GameObject winObj;

	public GameObject loseObj;

	/// <summary>
	/// Without new, this field hides the inherited Object.name, so setting it does not rename the
	/// GameObject.
	/// </summary>
	[HideInInspector]
	public string name;

	[HideInInspector]
	public int id;
}
