/*
 * Shows one entry of Game_Data.my_clan.apply_list. init stores the index and fills the name, the
 * "Lv."-prefixed level and the avatar icon.
 */
using UnityEngine;
using UnityEngine.UI;


public class clan_apply_element : MonoBehaviour {

	public int apply_index ;

	public Text name_txt ;
	public Text level_txt ;
	public Image avatar ;
	
	public GameObject accept_btn ;
	public GameObject refuse_btn ;

	public void init (int index)
	{
		apply_index = index ;
		name_txt.text = Game_Data.my_clan.apply_list [apply_index].name ;
		level_txt.text = "Lv." + Game_Data.my_clan.apply_list[apply_index].level ;

		// The avatar field is a string parsed with int.Parse into a small hero icon index.
		avatar.sprite = Preload.getInstance ().getIconSpriteByIndext (Define.IconType.ICON_SAMLL_HERO , int.Parse(Game_Data.my_clan.apply_list[apply_index].avatar));

	}
}
