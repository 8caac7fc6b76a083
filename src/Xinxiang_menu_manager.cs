/*
 * Lists mails from Game_Data.mail_date as a pool of reusable xinxiang_item rows; clicking a row
 * opens the Xinjian menu for that mail's id. Each OnEnable hides every pooled row, resizes the
 * container and shows the empty marker when there is no mail. It then refills the rows, creating
 * new ones from a lazily loaded prefab.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Xinxiang_menu_manager : MonoBehaviour {

	public RectTransform Contaner;
	public RectTransform Mask;
	public GameObject NoCountObj;

	private GameObject xinxiang_element;

	private List<xinxiang_item> item_list = new List<xinxiang_item>();

	void Awake(){

	}

	void OnEnable ()
	{
		// The red dot flag follows whether any mail remains.
		Red_Dot.has_new_mail = Game_Data.mail_date.Count > 0;
		StartCoroutine (init ());
	}

	private IEnumerator init ()
	{
		for(int i = 0 ; i < item_list.Count ; i++)
		{
			item_list[i].gameObject.SetActive(false);
		}

		change_grid_size (Game_Data.mail_date.Count);
		if (Game_Data.mail_date.Count == 0) {
			NoCountObj.SetActive(true);
		}else{
			NoCountObj.SetActive(false);
		}
		int index = 0;
		foreach (Mail_Data data in Game_Data.mail_date.Values) {

			xinxiang_item item = null ;

			if(index < item_list.Count){
				item = item_list[index];
				item.gameObject.SetActive(true);
			}else{
				if (xinxiang_element == null) {
					xinxiang_element = Resources.Load ("Prefabs/UI/xinxiang_element") as GameObject;
				}
				GameObject obj = Instantiate(xinxiang_element);
				obj.transform.SetParent(Contaner);
				
				item = obj.GetComponent<xinxiang_item>();
				item_list.Add(item);
			}
			item.title.text = data.title;
			item.info.text = data.time.ToString();
			item.id = data.id;
			item.gameObject.SetActive(true);
			MyButton.Get (item.gameObject).onClick = item_click;
			Common.setButtonEventListener(item.gameObject);

			MyButton.Get (item.reward_btn).onClick = reward_click;
			index ++ ;
			// Pauses a single frame after the tenth row; the remaining rows are filled in the
			// following frame.
			if(index == 10){
				yield return null;
			}
		}
		yield return null;
	}
	
	private void item_click (GameObject go)
	{
		if(!Define.has_call_back){
			return;
		}
		xinxiang_item item_ctl = go.GetComponent<xinxiang_item> ();

		// Switches menus first, then initialises the returned manager with the clicked row's mail
		// id.
		Xinjian_menu_manager xinjian_menu_manager_ctl = Define.UI_Root_mngr.switch_to_submenu_and_get_menu_manager<Xinjian_menu_manager> (Define.UI_submenu.Xinjian_menu);

		xinjian_menu_manager_ctl.init (item_ctl.id);

	}

	private void reward_click (GameObject go)
	{
	}

	public void back ()
	{
		if(!Define.has_call_back){
			return;
		}
		Define.UI_Root_mngr.switch_to_submenu (Define.UI_submenu.Op_Menu);
	}

	/// <summary>
	/// Sizes the container for at least 6 rows of 88 with 4-unit gaps, so 3 mails give
	/// 6*88+5*4=548. It then shifts the container vertically by half the height difference between
	/// the mask and the container.
	/// </summary>
	private void change_grid_size (int count)
	{
		if (count < 6) {
			count = 6;
		}
		Contaner.sizeDelta = new Vector2 (416,count * 88 + (count-1)*4);
        Contaner.localPosition = new Vector3 (0, (Mask.rect.height - Contaner.rect.height) / 2);
	}
}
