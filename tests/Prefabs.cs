using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs the game loads by path, registered once before any test as the shipped assets would
/// hold them: each with the components its script expects.
/// </summary>
public static class Prefabs
{
	public static void register()
	{
		reward_row("Prefabs/UI/activity_element_small");
		reward_row("Prefabs/UI/activity_element_large");
		with<festival_reward_item>("Prefabs/UI/festival_element");
		with<Liberty_Bg>("Prefabs/UI/Activity/activity_bg_1");
		with<shop_item>("Prefabs/UI/shop_element");
		with<score_element>("Prefabs/UI/score_element");
		with<Text_tip>("Prefabs/UI/Tips/TextTip");
		with<xinxiang_item>("Prefabs/UI/xinxiang_element");
		with<Scroll_list_element_Item>("Prefabs/UI/item_element");
		with<Fish_item>("Prefabs/UI/fish_element");
		with<UpgeradEffectAnim>("Prefabs/UI/Effect/UpgeradAnim");
		with<UIEffectNumAnim>("Prefabs/UI/Effect/UIEffectNum");
		// The hero row starts with its mask and multi-level button hidden.
		heroUpgrade_item hero_row = with<heroUpgrade_item>("Prefabs/UI/heroUpgrade_element");
		hero_row.Mask.SetActive(false);
		hero_row.TenAddBtn.SetActive(false);
	}

	// The scene's shop screen and diamond pack lists: six slots per shop row and per pack list.
	public static void shop(Shop_menu_manager shop)
	{
		foreach (shop_contaner_item c in new[] { shop.black_market_contaner, shop.seed_contaner, shop.item1_contaner, shop.item2_contaner }) {
			for (int i = 0; i < 6; i++) {
				c.item_list.Add(child<shopitem>(c, "item" + i));
				c.item_count_list.Add(child<Text>(c, "count" + i));
			}
		}
		diamond_packs(shop.diamond_purchase);
		shop.mask_rect.gameObject.AddComponent<ScrollRect>();
	}

	public static void diamond_packs(Diamond_purchase dp)
	{
		for (int i = 0; i < 6; i++) {
			dp.btns.Add(child<RectTransform>(dp, "btn" + i).gameObject);
			dp.first_purchase_tip.Add(child<RectTransform>(dp, "first" + i).gameObject);
			dp.money_img.Add(child<Image>(dp, "money" + i));
			dp.price_txt.Add(child<Text>(dp, "price" + i));
			dp.bouns_txt_list.Add(child<Text>(dp, "bouns" + i));
		}
	}

	// A scene object under the parent, carrying T.
	public static T child<T>(Component parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go.AddComponent<T>();
	}

	static T with<T>(string path) where T : Component
	{
		GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Resources.Register(path, prefab);
		return prefab.AddComponent<T>();
	}

	// A reward row with three icon slots (icon with its Info_value, and an amount text).
	static void reward_row(string path)
	{
		activity_item_small item = with<activity_item_small>(path);
		for (int i = 0; i < 3; i++) {
			GameObject icon = new GameObject("icon_" + i);
			icon.transform.SetParent(item.transform);
			item.icon_list.Add(icon.AddComponent<Image>());
			item.info_list.Add(icon.AddComponent<Info_value>());
			GameObject amount = new GameObject("amount_" + i);
			amount.transform.SetParent(item.transform);
			item.amount_list.Add(amount.AddComponent<Text>());
		}
	}
}
