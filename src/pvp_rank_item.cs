/*
 * Holds the icon, portrait and text labels for one PvP ranking entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class pvp_rank_item : MonoBehaviour
{
	public Image rank_icon_Img;

	public Image headImg;

	public Text NameText;

	public Text desText;

	public Text AttackText;

	public Text rankText;

	public Text otherText;
}
