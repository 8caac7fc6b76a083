using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of item cells shared by the warehouse and totem screens (Define.item_element_container):
/// the cell objects and, at the same positions, their Scroll_list_element_Item components.
/// </summary>
public class Scroll_list_element_container
{
	public List<GameObject> element_list = new List<GameObject>();
	public List<Scroll_list_element_Item> item_element_ctl = new List<Scroll_list_element_Item>();
}
