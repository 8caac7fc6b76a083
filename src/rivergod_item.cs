/*
 * Drives one river-god reward entry with its item icons, counts and info values. The sprite
 * animation starts hidden; play_anim shows and runs it. When the animation ends, anim_end hides it
 * together with the button and mask and shows the done marker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class rivergod_item : MonoBehaviour
{
	public GameObject Btn;

	public GameObject mask;

	public GameObject okObj;

	public UGUISpriteAnimation anim;

	[HideInInspector]
	public int id;

	public List<Image> item_img_list = new List<Image>();

	public List<Text> count_text_list = new List<Text>();

	public List<Info_value> info_list = new List<Info_value>();

	private void Awake()
	{
		anim.gameObject.SetActive(false);
		// OnEnd is wired once in Awake, so every later play_anim finishes through anim_end.
		anim.OnEnd = anim_end;
	}

	private void anim_end()
	{
		anim.gameObject.SetActive(false);
		okObj.SetActive(true);
		Btn.SetActive(false);
		mask.SetActive(false);
	}

	public void play_anim()
	{
		anim.gameObject.SetActive(true);
		anim.Play();
	}
}
