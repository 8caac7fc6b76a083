/*
 * Hands out sprites through one instance made on first use: fixed fields for currencies and common
 * icons, plus any other name through a cache that makes a blank sprite the first time a name is
 * asked for and returns that same object afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Preloaded UI sprites. The stand-in has no art: each sprite is blank and named after what it
/// shows, e.g. "ICON_ITEM_3" for item icon 3.
/// </summary>
public class Preload
{
	static Preload instance;

	public Sprite GoldSprite = blank("GoldSprite");
	public Sprite ExpSprite = blank("ExpSprite");
	public Sprite DiamondSprite = blank("DiamondSprite");
	public Sprite FaithSprite = blank("FaithSprite");
	public Sprite TribeBoomSprite = blank("TribeBoomSprite");
	public Sprite four_star_icon = blank("four_star_icon");
	public Sprite small_villager_icon = blank("small_villager_icon");
	public List<Sprite> money_icon = new List<Sprite>() { blank("money_icon_0") };

	Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	public static Preload getInstance()
	{
		if (instance == null) {
			instance = new Preload();
		}
		return instance;
	}

	static Sprite blank(string name)
	{
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}

	/// <summary>
	/// The fixed fields are not in this cache, so asking for "GoldSprite" by name gives a different
	/// sprite from the GoldSprite field.
	/// </summary>
	Sprite get_sprite(string name)
	{
		if (!sprites.ContainsKey(name)) {
			sprites[name] = blank(name);
		}
		return sprites[name];
	}

	public Sprite getIconSpriteByIndext(Define.IconType type, int icon_index)
	{
		// The enum's name joins the index, so ICON_FISH with 2 looks up "ICON_FISH_2".
		return get_sprite(type + "_" + icon_index);
	}

	public Sprite get_item_ui_element_sprite(string name)
	{
		return get_sprite(name);
	}
}
