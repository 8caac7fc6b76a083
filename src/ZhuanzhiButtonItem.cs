/*
 * Holds an icon, a name text, an animation object, a hero level type, an index and a light flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZhuanzhiButtonItem : MonoBehaviour {

	public Image iconImg;
	public Text nameText;

	public GameObject anim;

	public Define.HerosLevel_Type type;

	public int index;

	[HideInInspector]
	public bool light_state=true;
}
