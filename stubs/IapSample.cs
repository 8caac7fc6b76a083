// Stand-in for the one-store billing sample (kKoreaOneStore). Billing is not rebuilt:
// RequestPaymenet answers UNPAID (fails_call_back) at the start of the next frame; only a test's
// own call of answer_next_paid makes the next one answer paid with that transaction and receipt.
using UnityEngine;

public class IapSample : MonoBehaviour
{
	public delegate void FailCallBack();
	public delegate void CallBack(string txid, string receipt);

	static IapSample ins;

	public FailCallBack fails_call_back;
	public CallBack call_back;

	// The pack index of each request, oldest first.
	public System.Collections.Generic.List<int> requested = new System.Collections.Generic.List<int>();
	string next_txid, next_receipt;

	public static IapSample Ins()
	{
		if (ins == null) ins = new GameObject("IapSample").AddComponent<IapSample>();
		return ins;
	}

	public void RequestPaymenet(int packIndex)
	{
		requested.Add(packIndex);
		string txid = next_txid, receipt = next_receipt;
		next_txid = next_receipt = null;
		MainThread.Post(() =>
		{
			if (txid == null) fails_call_back();
			else call_back(txid, receipt);
		});
	}

	// Test-only: the next request answers paid.
	public void answer_next_paid(string txid, string receipt)
	{
		next_txid = txid;
		next_receipt = receipt;
	}
}
