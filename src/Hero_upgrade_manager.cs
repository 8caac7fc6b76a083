/*
 * Each time the screen is enabled it rebuilds the list from Game_Data.heroes. It reuses pooled
 * heroUpgrade_item rows and instantiates the prefab only when heroes outnumber rows, then sums
 * each hero's Common.get_attack_count into the label. add_attack raises that total without a
 * rebuild, and refresh_elements redraws every visible row except the given hero's.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hero level-up screen (Hero_Upgrade_Menu): one heroUpgrade_item row (prefab
/// "Prefabs/UI/heroUpgrade_element") per hero, and the heroes' total attack.
/// </summary>
public class Hero_upgrade_manager : MonoBehaviour
{
	public Transform grid;
	public Text attack_text;

	private List<heroUpgrade_item> item_list = new List<heroUpgrade_item>();
	private GameObject item_element;
	private int total_attack;

	private void OnEnable()
	{
		total_attack = 0;
		int i = 0;
		foreach (Hero hero in Game_Data.heroes.Values)
		{
			if (item_list.Count <= i)
			{
				if (item_element == null)
				{
					item_element = Resources.Load("Prefabs/UI/heroUpgrade_element") as GameObject;
				}
				GameObject obj = Instantiate(item_element);
				obj.transform.SetParent(grid);
				item_list.Add(obj.GetComponent<heroUpgrade_item>());
			}
			item_list[i].gameObject.SetActive(true);
			item_list[i].init(hero);
			item_list[i].setManager(this);
			total_attack += Common.get_attack_count(hero);
			i++;
		}
		// Rows beyond the hero count stay in the pool but are hidden.
		for (; i < item_list.Count; i++)
		{
			item_list[i].gameObject.SetActive(false);
		}
		attack_text.text = total_attack.ToString();
	}

	public void add_attack(int add_value)
	{
		total_attack += add_value;
		attack_text.text = total_attack.ToString();
	}

	// 其他英雄的升级费用随金币和经验变化
	public void refresh_elements(int hero_id)
	{
		foreach (heroUpgrade_item item in item_list)
		{
			if (item.gameObject.activeSelf && item.hero_id != hero_id)
			{
				item.refresh();
			}
		}
	}
}
