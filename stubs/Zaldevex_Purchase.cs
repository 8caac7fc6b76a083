// Stand-in for the purchase SDK's callback types (namespace Zaldevex_Purchase).
namespace Zaldevex_Purchase
{
	public delegate void PurchaseCallBack(string receipt);

	public delegate void PurchaseFailCallBack();
}
