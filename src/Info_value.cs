using UnityEngine;

/// <summary>
/// What an icon shows: class 1 currency (type 1 gold, 2 exp, 3 diamond, 4 faith, 5 boom),
/// 2 material, 3 item, 4 totem, 5 fish; type_index is the id within the class.
/// </summary>
public class Info_value : MonoBehaviour
{
	public int class_index;
	public int type_index;
}
