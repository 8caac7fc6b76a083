using System.Collections.Generic;

/// <summary>
/// A list indexed by table id that grows to fit any index it is given, so the stock needs no
/// sizing before the tables are loaded.
/// </summary>
public class Stock_List<T> : List<T>
{
	public new T this[int index]
	{
		get {
			grow(index);
			return base[index];
		}
		set {
			grow(index);
			base[index] = value;
		}
	}

	void grow(int index)
	{
		while (Count <= index) {
			Add(default(T));
		}
	}
}
