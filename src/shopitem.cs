/*
 * Holds one shop slot's icon, name, cost, discount display, description, cost amount and cost
 * type.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopitem : MonoBehaviour
{
	public Image itemImg;

	/// <summary>
	/// new hides the inherited Object.name, so this name refers to the label, not the GameObject's
	/// name.
	/// </summary>
	public new Text name;

	public Image costImg;

	public Text cost;

	public GameObject DisCountObj;

	public Text offcountText;

	public Text basecostText;

	public Text offcostText;

	[HideInInspector]
	public int id;

	[HideInInspector]
	public string des_info;

	[HideInInspector]
	public int cost_count;

	[HideInInspector]
	public int costtype;
}
