/// <summary>
/// A cost in gold and exp, held as two plain integer fields.
/// </summary>
public class Resource_Cost
{
	public int gold;
	public int exp;
}
