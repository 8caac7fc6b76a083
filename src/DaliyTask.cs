/// <summary>
/// Holds a single count for one task keyed by Define.DaliyTaskType.
/// </summary>
public class DaliyTask
{
	public int count;
}
