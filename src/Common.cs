using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared helpers: logging, tips, vectors and colours, number formatting, buttons, the
/// purchase check with the server, combat power and feature unlocks.
/// </summary>
public static class Common
{
	// The text of the last tip shown.
	public static string last_tip;

	public static void log(string msg)
	{
		Debug.Log(msg);
	}

	public static void swap_list_element(ref List<int> list, int i, int j)
	{
		int temp = list[i];
		list[i] = list[j];
		list[j] = temp;
	}

	// 飘字提示
	public static void tip(string msg)
	{
		last_tip = msg;
		GameObject go = new GameObject("TextTip");
		go.transform.SetParent(Define.UI_Root_mngr.transform);
		go.AddComponent<Text_tip>().init(msg, 2f);
	}

	public static Vector2 set_v2(float x, float y)
	{
		return new Vector2(x, y);
	}

	public static Vector3 set_v3(float x, float y, float z = 0)
	{
		return new Vector3(x, y, z);
	}

	public static Color set_color_by_int(int r, int g, int b, int a)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	public static Color set_color(float r, float g, float b, float a)
	{
		return new Color(r, g, b, a);
	}

	// 12345 -> "12,345"
	public static string convert_int_to_string(int value)
	{
		return value.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
	}

	// 按钮按下/抬起的反馈: the object becomes a MyButton
	public static void setButtonEventListener(GameObject go)
	{
		MyButton.Get(go);
	}

	public static void set_event_listener(GameObject go)
	{
		MyButton.Get(go);
	}

	public static void btn_pressed_without_sound(GameObject go)
	{
		go.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
	}

	public static void btn_unpressed(GameObject go)
	{
		go.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	// 订单服务器校验 (1103): the reply carries "DIAMOND".
	public static void apply_server_check(string order_info, Action<ActionResult> callback)
	{
		ActionParam param = new ActionParam();
		param["OrderInfo"] = order_info;
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
		Net.Instance.Send(1103, callback, param);
	}

	// 战斗力: the attributes with bonuses, summed, times the level.
	public static int get_attack_count(Hero hero, int attack_type = (int)Define.attack_type.der_norm)
	{
		return attack_count(hero.get_hero_attribute_with_bouns(), hero.level);
	}

	public static int get_attack_count(Model.DataModel.HeroData hd)
	{
		Dictionary<Define.Attribute_type, int> attributes = new Dictionary<Define.Attribute_type, int>(Base_Data.creature[hd.HeroType].attributes);
		attributes[Define.Attribute_type.Armor_Rating] += hd.Extra_Armor_Rating;
		attributes[Define.Attribute_type.Attack_Speed] += hd.Extra_Attack_Speed;
		attributes[Define.Attribute_type.Critical_Chance] += hd.Extra_Critical_Chance;
		attributes[Define.Attribute_type.Evade_Chance] += hd.Extra_Evade_Chance;
		attributes[Define.Attribute_type.Hit_Point] += hd.Extra_Hit_Point;
		attributes[Define.Attribute_type.Magic_Damage] += hd.Extra_Magic_Damage;
		attributes[Define.Attribute_type.Physical_Damage] += hd.Extra_Physical_Damage;
		attributes[Define.Attribute_type.Spell_Resistance] += hd.Extra_Spell_Resistance;
		return attack_count(attributes, hd.Level);
	}

	static int attack_count(Dictionary<Define.Attribute_type, int> attributes, int level)
	{
		int sum = 0;
		foreach (int value in attributes.Values) {
			sum += value;
		}
		return sum * level;
	}

	// 功能解锁: a screen opens once its stage (main-minor) of the first difficulty is reached, as the
	// callers' tips say: shop 4-1, gods 4-5, totem forge 2-1. The other screens are open.
	public static bool get_menu_state(Define.UI_submenu menu)
	{
		int main = 0, minor = 0;
		if (menu == Define.UI_submenu.Shop_menu) { main = 4; minor = 1; }
		if (menu == Define.UI_submenu.Gods_Menu) { main = 4; minor = 5; }
		if (menu == Define.UI_submenu.Totem_Hecheng_menu) { main = 2; minor = 1; }
		return Game_Data.MaxMapLevel[0] > main || (Game_Data.MaxMapLevel[0] == main && Game_Data.MaxMinLevel[0] >= minor);
	}
}
