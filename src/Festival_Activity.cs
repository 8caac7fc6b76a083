/*
 * Holds one festival event's data: display texts, background index, end time, purchase and gift
 * settings with their item packs, and exchange entries. Game_Data keeps a single shared instance
 * of it.
 */
using System;
using System.Collections.Generic;
public class Festival_Activity
{
    public string festival_tag;
    public int bg_index;
    public string top_title;
    public string top_info_1;
    public string top_info_2;

    public string bottom_title;
    public string bottom_info_1;
    public string bottom_info_2;
    public string bottom_info_3;

    public DateTime ending_time;

    public int in_app_purchase_index;
    public bool has_festival = false;

    public bool can_buy_gift = true;

    public int gift_index;
    public int gift_sub_id;
    public List<Item_Pack> gift_items = new List<Item_Pack>();

    public List<Activity_Exchange> exchanges = new List<Activity_Exchange>();
}
