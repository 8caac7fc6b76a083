/// <summary>
/// One shared instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : new()
{
	static T instance;

	public static T GetInstance()
	{
		if (instance == null) {
			instance = new T();
		}
		return instance;
	}
}
