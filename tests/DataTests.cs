/*
 * Checks the tables Boot.Start loads and Game_Data's static rules: new-game seeding, hero ordering
 * and formation plans, god buffs, monster drops and reward strings credited to the stock, task
 * counters and field growth. Most tests rebuild the game through new_game, which empties the
 * collections new_game_data fills and then calls it. Tests that change shared statics such as
 * enable_gods, current_gods, is_horse_mode, the task dictionaries or the current submenu put them
 * back in finally blocks. The asserts depend on particular rows of the loaded tables.
 */
using System;
using System.Collections.Generic;
using Xunit;
using UnityEngine;

/// <summary>
/// The tables as the start loads them, and Game_Data's rules on a new game.
/// </summary>
public class DataTests
{
	// A fresh new game on the started scene: the collections new_game_data fills are emptied first.
	static void new_game()
	{
		Boot.Start();
		Game_Data.heroes.Clear();
		Game_Data.gods.Clear();
		Game_Data.fields.Clear();
		Game_Data.the_army_hero_index = new List<int>();
		Game_Data.the_arena_hero_index = new List<int>();
		Game_Data.warehouse_stock = new Stock();
		// One slot holds god 4 and the others -1, which counts as empty: all -1 gives no buffs in
		// the god test.
		Game_Data.current_gods = new List<int> { 4, -1, -1 };
		// Red dots are reset so the red-dot asserts start from false.
		Red_Dot.init();
		Game_Data.new_game_data();
	}

	[Fact]
	public void Every_table_is_parsed_by_its_row_class()
	{
		Boot.Start();

		// Spot checks, one or two per table, that each row class parsed its columns.
		Assert.Equal(300, Base_Data.creature[104].level_data[3].upgrade_cost.gold);
		Assert.Equal(10, Base_Data.creature[Define.FARMAER_ID].max_level);
		Assert.Equal(160, Base_Data.creature[104].attributes[Define.Attribute_type.Hit_Point]);
		Assert.Equal(13, Base_Data.god.Count);
		Assert.Equal(11, Base_Data.god[2].sort_index);
		Assert.Equal(new[] { "1_0.1", "6_2" }, Singleton<ResourcesManager>.GetInstance().attackActionDatas[Base_Data.god[4].passive_buff][1].effectValues);
		Assert.Equal(5, Base_Data.fish[6].quality);
		Assert.Equal(10, Base_Data.fish[6].attribute_bouns[Define.Attribute_type.Hit_Point]);
		Assert.Equal(2, Base_Data.get_fish_index_by_sort_index(1));
		Assert.Equal(new List<int> { 11, 12, 13, 14 }, Base_Data.plant[501].icon_list);
		Assert.True(Base_Data.material[6].is_rubbish);
		Assert.Equal(25, Base_Data.item[502].icon_index);
		Assert.True(Base_Data.item[4].can_use_in_bag);
		Assert.Equal(6, Base_Data.get_totem_index_by_class_and_level(2, 3));
		Assert.Equal(5, Base_Data.totem[1].bouns[0].value);
		Assert.Equal("6_2_1|7_102_1|2_0_50", Base_Data.sign[7].Reward);
		Assert.Equal(30, Base_Data.blackmarketData[3].increase);
		Assert.Equal("0|20", Base_Data.blackmarketfreashData[2].price);
		Assert.Equal(501, Base_Data.confirmedshopData[501].Id);
		Assert.Equal(6480, Base_Data.diamondshopData[6].first_reward);
		Assert.Equal(250000, Base_Data.tribeLevelUpdateData[50].Prosperity);
		Assert.Equal("1_3|2_2|3_1", Base_Data.rivergod_reward_data[1].Reward);
		Assert.Equal("2_15|3_9", Base_Data.get_riverdata_by_id(2, 3).TaskItem);
		Assert.Equal(new List<int> { 1, 2 }, Base_Data.skill[3].passive_List);
		Assert.Equal(2, Base_Data.skill[1].des_data.Count);
		Assert.Equal(0.2f, Base_Data.talent[2].effect_value);
		Assert.Equal(2, Base_Data.terrain[2].loop_length);
		Assert.Equal(15, Base_Data.map_area.Count);
		Assert.Equal(new List<int> { 901, 902 }, Base_Data.map_boss[7].monster_list);
		Assert.Equal(3, Base_Data.map_monster[12].diff_index);
		Assert.Equal(new List<int> { 204, 205 }, Base_Data.monster_pool[2].monster_list);
		Assert.Equal("StartBattleTutoral", Base_Data.tutoral[3].type);
		Assert.Equal(200f, Base_Data.tutoral_step[1].finger_pos.y);
		Assert.Equal("1_5", Base_Data.tribe_update[2].PassLevel);
		Assert.Equal(30, Base_Data.riad[3].Cost);
		Assert.Equal(40, Base_Data.pvp_cost[3].cost);

		// counts are table size + 1; seeds (501 and up) are not stock items
		Assert.Equal(27, Define.material_count);
		Assert.Equal(24, Define.item_count);
		Assert.Equal(7, Define.totem_count);
		Assert.Equal(21, Define.fishes_count);
		Assert.Equal(3, Define.totem_class_count);
		Assert.Equal(3, Define.Max_totem_level);
	}

	[Fact]
	public void New_game_seeds_tribe_stock_heroes_fields_gods_map_and_god_buffs()
	{
		new_game();

		Assert.Equal(90000, Game_Data.tribe.gold);
		Assert.Equal(90000, Game_Data.tribe.exp);
		Assert.Equal(30000, Game_Data.tribe.faith);
		Assert.Equal(30000, Game_Data.tribe.diamond);
		for (int i = 1; i < 7; i++) {
			// Every material starts at 100, every totem at 10 and no fish.
			Assert.Equal(100, Game_Data.warehouse_stock.materials[i]);
			Assert.Equal(10, Game_Data.warehouse_stock.totems[i]);
			Assert.Equal(0, Game_Data.warehouse_stock.fishes[i]);
		}
		// 23 kinds of item at 10 each; items 501 and up are seeds and are not among them.
		Assert.Equal(23, Game_Data.warehouse_stock.items.Count);
		Assert.Equal(10, Game_Data.warehouse_stock.items[23]);

		Assert.Equal(new List<int> { 1, 2, 3, 4 }, new List<int>(Game_Data.heroes.Keys));
		foreach (Hero hero in Game_Data.heroes.Values) {
			Assert.Equal(104, hero.type);
			Assert.Equal(1, hero.level);
			// Only hero 1 is placed in the army.
			Assert.Equal(hero.dictionary_index == 1, hero.is_for_battle);
		}
		Assert.Equal(new List<int> { 1 }, Game_Data.the_army_hero_index);
		Assert.Equal(new[] { 1, 1, 1 }, Game_Data.heroes[1].skill_level);
		Assert.Equal(new List<int> { 1, 2, 3, 4 }, Game_Data.sorted_hero_index);

		Assert.Equal(6, Game_Data.fields.Count);
		for (int i = 0; i < 6; i++) {
			// The first two fields can be planted; the other four start locked.
			Assert.Equal(i < 2 ? Define.Field_state.kSeed : Define.Field_state.kLocked, Game_Data.fields[i].state);
		}

		Assert.Equal(13, Game_Data.gods.Count);
		Assert.Equal(13, Game_Data.gods[13].type);
		Assert.Equal(1, Game_Data.MaxMapLevel[0]);
		Assert.Equal(1, Game_Data.MaxMinLevel[0]);
		// god 4 is equipped: its buff at level 1 is "1_0.1;6_2"
		Assert.Equal(new Dictionary<int, float> { { 1, 0.1f }, { 6, 2f } }, Game_Data.god_buffs);
	}

	[Fact]
	public void Hero_order_puts_the_line_up_first_and_formation_plans_apply_to_army_and_arena()
	{
		new_game();
		// Arguments are id, creature type and level: hero 5 is a level-3 type 101, heroes 6 and 7
		// are type 103 at levels 2 and 5.
		Game_Data.add_new_hero(5, 101, 3);
		Game_Data.add_new_hero(6, 103, 2);
		Game_Data.add_new_hero(7, 103, 5);
		Game_Data.heroes[2].is_for_pvp = true;
		Game_Data.the_arena_hero_index = new List<int> { 2 };

		// the rest by creature sort_index, then level, both from high to low
		Game_Data.sort_hero_list();
		// Army hero 1 leads; then 2, 3 and 4 (type 104) rank ahead of the 103s, 7 before 6 by
		// level 5 over 2, and 101 last.
		Assert.Equal(new List<int> { 1, 2, 3, 4, 7, 6, 5 }, Game_Data.sorted_hero_index);
		// sort_index holds the hero's position in the sorted list: hero 7 is fifth, index 4.
		Assert.Equal(4, Game_Data.heroes[7].sort_index);
		Game_Data.sort_hero_list(true);
		// With true the arena line-up, hero 2, leads.
		Assert.Equal(new List<int> { 2, 1, 3, 4, 7, 6, 5 }, Game_Data.sorted_hero_index);

		Game_Data.copy_to_formation_plan_list();
		// The plan is a copy, so edits to it do not touch the army until reset_formation_list
		// applies them.
		Assert.NotSame(Game_Data.the_army_hero_index, Game_Data.planning_formation_hero_index);
		Game_Data.planning_formation_hero_index.Add(6);
		Game_Data.reset_is_for_battle_in_plan_tag();
		Assert.True(Game_Data.heroes[6].is_for_battle_in_plan);
		Assert.False(Game_Data.heroes[2].is_for_battle_in_plan);
		Game_Data.reset_formation_list();
		// Applying the plan makes the army {1, 6} and marks hero 6 for battle.
		Assert.Equal(new List<int> { 1, 6 }, Game_Data.the_army_hero_index);
		Assert.True(Game_Data.heroes[6].is_for_battle);

		Game_Data.copy_to_formation_plan_list(true);
		Game_Data.planning_formation_hero_index.Add(5);
		Game_Data.planning_formation_hero_index.Add(1);
		Game_Data.reset_is_for_battle_in_plan_tag();
		Game_Data.reset_formation_list(true);
		// Unlike the army, the arena takes the plan list itself, not a copy.
		Assert.Same(Game_Data.planning_formation_hero_index, Game_Data.the_arena_hero_index);
		Assert.Equal(new List<int> { 2, 5, 1 }, Game_Data.the_arena_hero_index);
		Assert.True(Game_Data.heroes[5].is_for_pvp);
		// Hero 6 is in the army but not the arena, so it is not marked for pvp.
		Assert.False(Game_Data.heroes[6].is_for_pvp);
		Assert.True(Game_Data.heroes[1].is_for_battle);

		// hero 1 is in both line-ups and is listed once
		Game_Data.sort_hero_list();
		// The army (1, 6) and then the arena (2, 5) lead; hero 1 is not repeated, and 3, 4, 7
		// follow.
		Assert.Equal(new List<int> { 1, 6, 2, 5, 3, 4, 7 }, Game_Data.sorted_hero_index);
	}

	[Fact]
	public void God_buffs_add_up_over_equipped_gods_and_the_god_list_follows_sort_index()
	{
		new_game();
		// Saved so the finally block can restore the enabled gods along with the single equipped
		// god 4.
		List<int> enable_gods = Define.enable_gods;
		try {
			Game_Data.gods[7].level = 2;
			Game_Data.current_gods = new List<int> { 4, 7, -1 };
			Game_Data.reset_god_buffs();
			// god 7 at level 2 is "4_0.2;6_4"
			Assert.Equal(new Dictionary<int, float> { { 1, 0.1f }, { 6, 6f }, { 4, 0.2f } }, Game_Data.god_buffs);
			Game_Data.current_gods = new List<int> { -1, -1, -1 };
			Game_Data.reset_god_buffs();
			Assert.Empty(Game_Data.god_buffs);

			// god 14 is enabled but not owned
			Define.enable_gods = new List<int> { 1, 2, 3, 14 };
			Game_Data.reset_god_list();
			// Enabled gods that are owned, in sort_index order; god 14 is not among the 13 owned
			// gods and is dropped.
			Assert.Equal(new List<int> { 2, 1, 3 }, Game_Data.the_god_index);
		} finally {
			Define.enable_gods = enable_gods;
			Game_Data.current_gods = new List<int> { 4, -1, -1 };
			Game_Data.reset_god_buffs();
		}
	}

	[Fact]
	public void Monster_drops_and_event_awards_go_into_the_stock_with_their_red_dots()
	{
		new_game();
		int gold = Game_Data.tribe.gold, exp = Game_Data.tribe.exp, diamond = Game_Data.tribe.diamond;
		Stock stock = Game_Data.warehouse_stock;

		Define.monster_drops.Clear();
		// Gold 100, exp 50, then groups: materials 1 +3 and 2 +4, item 5 +2, totem 6 +1; from 100
		// and 10 these give 103, 104, 12 and 11.
		Define.monster_drops.Enqueue("100|50|2_1-3_2-4|3_5-2|4_6-1");
		Define.monster_drops.Enqueue("1|1");
		Game_Data.add_drops_to_warehouse();
		Assert.Equal(gold + 100, Game_Data.tribe.gold);
		Assert.Equal(exp + 50, Game_Data.tribe.exp);
		Assert.Equal(103, stock.materials[1]);
		Assert.Equal(104, stock.materials[2]);
		Assert.Equal(12, stock.items[5]);
		Assert.True(stock.item_is_new[5]);
		Assert.True(Red_Dot.has_new_item);
		Assert.Equal(11, stock.totems[6]);
		Assert.True(stock.totem_is_new[6]);
		Assert.True(Red_Dot.has_new_totem);
		// one drop per call
		Assert.Single(Define.monster_drops);
		Define.monster_drops.Clear();
		// Called again on an empty queue, which must complete without error.
		Game_Data.add_drops_to_warehouse();

		// Unlike reward packs, event awards use 0 gold, 1 exp, 2 diamonds, 3 fish type and amount,
		// 4 totem with no amount (one), 5 material and 6 item.
		Game_Data.add_event_award("0_100|1_50|2_20|3_2_3|4_1|5_3_7|6_501_1");
		Assert.Equal(gold + 200, Game_Data.tribe.gold);
		Assert.Equal(exp + 100, Game_Data.tribe.exp);
		Assert.Equal(diamond + 20, Game_Data.tribe.diamond);
		Assert.Equal(3, stock.fishes[2]);
		Assert.Equal(11, stock.totems[1]);
		Assert.Equal(107, stock.materials[3]);
		Assert.Equal(1, stock.items[501]);
		Assert.True(stock.item_is_new[501]);
	}

	[Fact]
	public void Stock_adders_set_new_flags_and_only_above_epic_fish_in_horse_mode_send_a_marquee()
	{
		new_game();
		Stock stock = Game_Data.warehouse_stock;
		List<string> sent = GameStatsManager.getInstance().sent_pmd;
		bool horse = Define.is_horse_mode;
		try {
			// Materials raise neither red dot.
			Game_Data.add_new_material(4, 5);
			Assert.Equal(105, stock.materials[4]);
			Assert.False(Red_Dot.has_new_item);
			Assert.False(Red_Dot.has_new_totem);
			Game_Data.add_new_totem(2, 1);
			Assert.True(stock.totem_is_new[2]);
			Assert.True(Red_Dot.has_new_totem);
			Game_Data.add_new_item(502, 2);
			Game_Data.add_new_item(502, 1);
			Assert.Equal(3, stock.items[502]);
			Assert.True(Red_Dot.has_new_item);

			int count = sent.Count;
			Define.is_horse_mode = false;
			// Fish 6 has quality 5; only the horse-mode add of fish 6 sends one marquee, while
			// fish 6 outside horse mode and fish 4 inside it send none.
			Game_Data.add_new_fish(6, 1);
			Define.is_horse_mode = true;
			Game_Data.add_new_fish(4, 1);
			Assert.Equal(count, sent.Count);
			Game_Data.add_new_fish(6, 1);
			Assert.Equal(count + 1, sent.Count);
			Assert.StartsWith("A player caught", sent[count]);
			Assert.Equal(2, stock.fishes[6]);
		} finally {
			Define.is_horse_mode = horse;
		}
	}

	[Fact]
	public void Reward_strings_become_item_packs_and_every_type_is_credited()
	{
		new_game();
		int gold = Game_Data.tribe.gold, exp = Game_Data.tribe.exp, diamond = Game_Data.tribe.diamond, faith = Game_Data.tribe.faith;
		Stock stock = Game_Data.warehouse_stock;

		// Each pack string is class_type_amount; classes 0, 1, 2 and 8 become class 1 with types 1
		// to 4, and 3, 4, 5, 6 map to 5, 4, 2, 3.
		List<Item_Pack> packs = Game_Data.convert_string_to_item_list("0_0_100|1_0_50|2_0_20|3_2_3|4_1_2|5_3_7|6_501_1|8_0_30|7_102_1");
		int[,] expected = {
			{ 1, 1, 100 }, { 1, 2, 50 }, { 1, 3, 20 }, { 5, 2, 3 }, { 4, 1, 2 }, { 2, 3, 7 }, { 3, 501, 1 }, { 1, 4, 30 },
			// a type it does not know keeps an empty pack
			{ 0, 0, 0 }
		};
		Assert.Equal(9, packs.Count);
		for (int i = 0; i < 9; i++) {
			Assert.Equal(expected[i, 0], packs[i].class_index);
			Assert.Equal(expected[i, 1], packs[i].type_index);
			Assert.Equal(expected[i, 2], packs[i].amount);
		}

		// Totem 1 reaches 12 from the new game's 10 plus 2.
		Game_Data.add_reward(packs);
		Assert.Equal(gold + 100, Game_Data.tribe.gold);
		Assert.Equal(exp + 50, Game_Data.tribe.exp);
		Assert.Equal(diamond + 20, Game_Data.tribe.diamond);
		Assert.Equal(faith + 30, Game_Data.tribe.faith);
		Assert.Equal(3, stock.fishes[2]);
		Assert.Equal(12, stock.totems[1]);
		Assert.Equal(107, stock.materials[3]);
		Assert.Equal(1, stock.items[501]);
	}

	[Fact]
	public void Task_counters_and_level_pass_are_saved()
	{
		Boot.Start();
		Dictionary<int, DaliyTask> daliytask = Game_Data.daliytask;
		Dictionary<int, ForeverTask> forevertask = Game_Data.forevertask;
		try {
			Game_Data.daliytask = new Dictionary<int, DaliyTask> { { (int)Define.DaliyTaskType.kHeroLvUp, new DaliyTask() } };
			// No count means one, then two more: 1 + 2 = 3; a type with no dictionary entry
			// throws.
			Game_Data.save_daliytask(Define.DaliyTaskType.kHeroLvUp);
			Game_Data.save_daliytask(Define.DaliyTaskType.kHeroLvUp, 2);
			Assert.Equal(3, Game_Data.daliytask[(int)Define.DaliyTaskType.kHeroLvUp].count);
			Assert.Throws<KeyNotFoundException>(() => Game_Data.save_daliytask(Define.DaliyTaskType.kRiverGod));

			// Entries are keyed 10 and 11 but found by their id field; kRiverGod matches neither
			// and changes nothing.
			Game_Data.forevertask = new Dictionary<int, ForeverTask> {
				{ 10, new ForeverTask { id = (int)Define.ForEverTaskType.kTribeLv } },
				{ 11, new ForeverTask { id = (int)Define.ForEverTaskType.kEateFish } },
			};
			Game_Data.save_foevertask(Define.ForEverTaskType.kTribeLv, 2);
			Game_Data.save_foevertask(Define.ForEverTaskType.kRiverGod);
			Assert.Equal(2, Game_Data.forevertask[10].count);
			Assert.Equal(0, Game_Data.forevertask[11].count);

			// These arguments store 14 under key 2, which the finally block removes.
			Game_Data.save_level_pass(2, 3, 4);
			Assert.Equal(14, Game_Data.pass_level[2]);
		} finally {
			Game_Data.daliytask = daliytask;
			Game_Data.forevertask = forevertask;
			Game_Data.pass_level.Remove(2);
		}
	}

	[Fact]
	public void A_field_grows_through_three_phases_and_shows_its_plant_icon()
	{
		new_game();
		UI_Root_manager ui_root = Define.UI_Root_mngr;
		Define.UI_submenu ui = UI_Root_manager.get_current_ui();
		// Emptied so the asserts below show which fields the ticks wrote.
		ui_root.home_mngr.char_mngr.carrot_phase.Clear();
		try {
			ui_root.switch_to_submenu_and_get_menu_manager<Field_menu_manager>(Define.UI_submenu.Field_Menu);
			Field growing = Game_Data.fields[0];
			growing.seed_id = 501;
			// 600 seconds in all with 250 left reaches phase 1; a field past its harvest time
			// reaches phase 3.
			growing.need_growing_time = TimeSpan.FromSeconds(600);
			growing.harvest_time = DateTime.Now.AddSeconds(250);
			Field ripe = Game_Data.fields[1];
			ripe.seed_id = 502;
			ripe.need_growing_time = TimeSpan.FromSeconds(1200);
			ripe.harvest_time = DateTime.Now.AddSeconds(-5);

			// the root ticks one field a frame: six frames visit them all
			EngineLoop.Run(6);
			Assert.Equal(1, growing.phase);
			Assert.Equal(3, ripe.phase);
			Assert.Equal(1, ui_root.home_mngr.char_mngr.carrot_phase[0]);
			Assert.Equal(3, ui_root.home_mngr.char_mngr.carrot_phase[1]);
			Assert.False(ui_root.home_mngr.char_mngr.carrot_phase.ContainsKey(2));
			Assert.False(Red_Dot.can_harvest[0]);
			Assert.True(Red_Dot.can_harvest[1]);

			// Plant 501 at phase 1 gives 12, index 1 of its icon_list {11, 12, 13, 14}; a locked
			// or weedy field gives 1, open space 3.
			Assert.Equal(12, Field_manager.get_field_icon_index(growing));
			Assert.Equal(24, Field_manager.get_field_icon_index(ripe));
			Assert.Equal(1, Field_manager.get_field_icon_index(Game_Data.fields[2]));
			Game_Data.fields[2].state = Define.Field_state.kWeed;
			Assert.Equal(1, Field_manager.get_field_icon_index(Game_Data.fields[2]));
			Game_Data.fields[2].state = Define.Field_state.kOpenSpace;
			Assert.Equal(3, Field_manager.get_field_icon_index(Game_Data.fields[2]));
		} finally {
			// Returns to the submenu that was current before, even when an assert fails.
			ui_root.switch_to_submenu(ui);
		}
	}
}
