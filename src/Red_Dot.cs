/*
 * Keeps static flags, mostly booleans, that other code sets and reads. init resets most of them to
 * false and also clears the new-marks stored in Game_Data.warehouse_stock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Red_Dot
{
    public static bool has_sign_in = false;
    public static bool has_new_mail = false;
    public static bool has_new_friend = false;
    public static bool has_pop_maintain = false;
    /// <summary>
    /// Six boolean slots. init replaces this with a new list of six falses rather than clearing it
    /// in place, so code that holds the old list keeps seeing the old values.
    /// </summary>
    public static List<bool> can_harvest = new List<bool>() { false, false, false, false, false, false };
    public static bool has_task_complete = false;
    public static bool has_river_god_complete = false;
    public static bool has_new_item = false;
    public static bool has_new_totem = false;
    public static bool can_godness_upgrade = false;
    public static bool can_hero_strengthen = false;
    public static bool has_clan_apply = false;
    public static bool has_enter_activity = false;

    public static int lucky_roll_remain_time = 0;

    public static DateTime maintain_time;
    
    /// <summary>
    /// init leaves has_sign_in, has_new_mail, has_new_friend, has_enter_activity,
    /// lucky_roll_remain_time and maintain_time untouched.
    /// </summary>
    public static void init()
    {
        can_harvest = new List<bool>() { false, false, false, false, false, false };
        has_pop_maintain = false;
        has_task_complete = false;
        has_river_god_complete = false;
        has_new_item = false;
        has_new_totem = false;
        can_godness_upgrade = false;
        can_hero_strengthen = false;
        has_clan_apply = false;
        // Clears totem_is_new at indices 0 to Define.totem_count - 1, so that array must hold at
        // least totem_count entries.
        for(int i = 0; i < Define.totem_count; i++)
        {
            Game_Data.warehouse_stock.totem_is_new[i] = false;
        }
        // The keys are copied into a separate list first, so the values are changed outside the
        // enumeration of Keys.
        List<int> keys = new List<int>();
        foreach (int key in Game_Data.warehouse_stock.item_is_new.Keys)
        {
            keys.Add(key);
        }
        for (int i = 0; i < keys.Count; i++)
        {
            Game_Data.warehouse_stock.item_is_new[keys[i]] = false;
        }
    }
}
