using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The activities popup (Huodong_popmenu, and Huodong_popmenu_wide on the wide channels): a tab
/// button and a page per activity. A tab shows its page, hides the others and refreshes the page
/// through its own init. On opening it shows the festival while one runs, else the 7-day login;
/// callers may then pick a tab themselves (denglu, yueka). Tabs of activities the server turned
/// off are hidden.
/// </summary>
public class Huodong_popmenu_manager : MonoBehaviour
{
	public GameObject jieri_btn;
	public GameObject shouchong_btn;
	public GameObject yueka_btn;
	public GameObject denglu_btn;
	public GameObject chengzhang_btn;
	public GameObject quanmin_btn;
	public GameObject leiji_btn;
	public GameObject danbi_btn;
	public GameObject meiri_btn;
	public GameObject duihuan_btn;

	public jieri_manager jieri_mngr;
	public shouchong_manager shouchong_mngr;
	public yueka_manager yueka_mngr;
	public denglu_manager denglu_mngr;
	public chengzhang_manager chengzhang_mngr;
	public quanmin_manager quanmin_mngr;
	public leiji_manager leiji_mngr;
	public danbi_manager danbi_mngr;
	public DayReward_manager meiri_mngr;
	public duihuan_manager duihuan_mngr;

	void Awake()
	{
		set_tab(jieri_btn, jieri);
		set_tab(shouchong_btn, shouchong);
		set_tab(yueka_btn, yueka);
		set_tab(denglu_btn, denglu);
		set_tab(chengzhang_btn, chengzhang);
		set_tab(quanmin_btn, quanmin);
		set_tab(leiji_btn, leiji);
		set_tab(danbi_btn, danbi);
		set_tab(meiri_btn, meiri);
		set_tab(duihuan_btn, duihuan);
	}

	void set_tab(GameObject btn, MyButton.VoidDelegate method)
	{
		MyButton.Get(btn).onClick = method;
		Common.setButtonEventListener(btn);
	}

	void OnEnable()
	{
		// A festival whose time has run out is over (jieri_manager reopens this popup then).
		bool festival = Game_Data.festival_activity.has_festival && Game_Data.festival_activity.ending_time > DateTime.Now;
		jieri_btn.SetActive(festival);
		chengzhang_btn.SetActive(Game_Data.is_chengzhang_on);
		quanmin_btn.SetActive(Game_Data.is_quanmin_on);
		leiji_btn.SetActive(Game_Data.is_leiji_on);
		danbi_btn.SetActive(Game_Data.is_danbi_on);
		if (festival)
			jieri(null);
		else
			denglu(null);
	}

	public void jieri(GameObject go)
	{
		show_page(jieri_mngr.gameObject);
		jieri_mngr.init();
	}

	public void shouchong(GameObject go)
	{
		show_page(shouchong_mngr.gameObject);
		shouchong_mngr.init();
	}

	public void yueka(GameObject go)
	{
		show_page(yueka_mngr.gameObject);
		yueka_mngr.init();
	}

	public void denglu(GameObject go)
	{
		show_page(denglu_mngr.gameObject);
		denglu_mngr.init();
	}

	public void chengzhang(GameObject go)
	{
		show_page(chengzhang_mngr.gameObject);
		chengzhang_mngr.init();
	}

	public void quanmin(GameObject go)
	{
		show_page(quanmin_mngr.gameObject);
		quanmin_mngr.init();
	}

	public void leiji(GameObject go)
	{
		show_page(leiji_mngr.gameObject);
		leiji_mngr.init();
	}

	public void danbi(GameObject go)
	{
		show_page(danbi_mngr.gameObject);
		danbi_mngr.init();
	}

	public void meiri(GameObject go)
	{
		show_page(meiri_mngr.gameObject);
		meiri_mngr.init();
	}

	public void duihuan(GameObject go)
	{
		show_page(duihuan_mngr.gameObject);
	}

	void show_page(GameObject page)
	{
		List<GameObject> pages = new List<GameObject>() {
			jieri_mngr.gameObject, shouchong_mngr.gameObject, yueka_mngr.gameObject, denglu_mngr.gameObject,
			chengzhang_mngr.gameObject, quanmin_mngr.gameObject, leiji_mngr.gameObject, danbi_mngr.gameObject,
			meiri_mngr.gameObject, duihuan_mngr.gameObject
		};
		foreach (GameObject p in pages)
			p.SetActive(p == page);
	}
}
