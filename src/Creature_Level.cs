/// <summary>
/// One level of a creature: what it costs to reach it.
/// </summary>
public class Creature_Level
{
	public Resource_Cost upgrade_cost;
}
