/// <summary>
/// A black-market slot. type 1/2/3 = material/totem/fish; buyType 1 = gold, else diamond;
/// discount below 1 is a sale.
/// </summary>
public class BlackMarketData
{
	public int Id;
	public int type;
	public int subtype;
	public int buyType;
	public int currentBuyCount;
	public float discount = 1f;
}
