using System.Collections.Generic;

/// <summary>
/// Draws the crops of the home scene's fields; keeps the phase last drawn for each field.
/// </summary>
public class Char_manager
{
	public Dictionary<int, int> carrot_phase = new Dictionary<int, int>();

	public void refresh_carrot(int field_index)
	{
		carrot_phase[field_index] = Game_Data.fields[field_index].phase;
	}
}
