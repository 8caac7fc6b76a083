using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the mail list (prefab "Prefabs/UI/xinxiang_element"): title, time and the mail's id.
/// </summary>
public class xinxiang_item : MonoBehaviour
{
	public Text title;

	public Text info;

	public int id;

	public GameObject reward_btn;
}
