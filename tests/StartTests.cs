using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void Start_loads_every_table_seeds_a_new_game_and_opens_the_home_screen()
	{
		UI_Root_manager ui_root = Boot.Start();

		Assert.True(ui_root.is_started);
		foreach (string name in Base_Data.table_names) {
			Assert.True(File.Exists(Application.streamingAssetsPath + "/" + name + ".csv"), name);
			Assert.True(ui_root.loaded_rows[name] > 0, name);
		}
		Assert.Equal(90000, Boot.gold_after_start);
		Assert.Equal(30000, Boot.diamond_after_start);
		Assert.Equal(104, Game_Data.heroes[1].type);
		Assert.Equal(Define.UI_submenu.Op_Menu, Boot.ui_after_start);
	}
}
