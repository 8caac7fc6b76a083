/*
 * Holds one shop entry's icon, name, info, buy button, price, mask and id.
 */
using UnityEngine;
using UnityEngine.UI;

public class shop_item : MonoBehaviour
{
	public Image iconImg;

	public Text nameText;

	public Text infoText;

	public GameObject ButtonObj;

	public Image BtnIconImg;

	public Text spriceText;

	public GameObject mask;

	[HideInInspector]
	public int id;
}
