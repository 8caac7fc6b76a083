/*
 * Holds one shop section: refresh timer, title, reset buttons, and parallel lists of item entries
 * and their count labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class shop_contaner_item : MonoBehaviour
{
	public Text timeLable;

	public Text title;

	public GameObject resetBtnObj;

	public GameObject zuanshiRestObj;

	public List<shopitem> item_list = new List<shopitem>();

	public List<Text> item_count_list = new List<Text>();
}
