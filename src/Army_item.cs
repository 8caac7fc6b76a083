/*
 * Holds the UI references for one row (icon, name and attack texts, win and lose markers) and
 * keeps the id given to init.
 */
using UnityEngine;
using UnityEngine.UI;


public class Army_item : MonoBehaviour {

	public Image icon_img;
	public Text name;
	public Text attack_text;
	
	public GameObject winObj;
	public GameObject loseObj;
	
	private int id;

	public void init (int _id)
	{
		id = _id ;
	}

	public void btn_add_friend_click ()
	{
		
	}
	
	public void btn_challenge_click ()
	{
		
	}
}
