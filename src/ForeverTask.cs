public class ForeverTask
{
	// a Define.ForEverTaskType
	public int id;
	public int count;
}
