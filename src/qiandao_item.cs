/*
 * Holds one daily sign-in slot: check mark, background, reward icon, count, day and animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class qiandao_item : MonoBehaviour
{
	public GameObject duihao;

	public Image bgImg;

	public Image itemImg;

	public Text countText;

	public Text dayText;

	public UGUISpriteAnimation anim;
}
