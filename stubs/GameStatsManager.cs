// Stand-in for the outside payment and analytics SDK wrapper. Billing is not rebuilt: pay() answers
// UNPAID (pay_failscallback) at the start of the next frame; only a test's own call of
// answer_next_pay_paid makes the next pay() answer paid. Marquee broadcasts are kept in sent_pmd;
// analytics calls do nothing. Each pay() keeps what it was asked (the item info) in requested.
using System;
using System.Collections.Generic;

public class GameStatsManager
{
	static GameStatsManager instance;

	public static GameStatsManager getInstance()
	{
		if (instance == null) instance = new GameStatsManager();
		return instance;
	}

	public Action pay_failscallback;
	public Action<string> pay_successcallback;
	public Action pay_cancelcallback;

	// The marquee messages broadcast so far, oldest first.
	public List<string> sent_pmd = new List<string>();
	// The item info of each pay(), oldest first.
	public List<string> requested = new List<string>();

	string next_pay_order;

	public void SendPmdSmg(string message)
	{
		sent_pmd.Add(message);
	}

	public string getBuyIteminfo(int packIndex)
	{
		return "pack_" + packIndex;
	}

	// The callbacks are set after pay() returns, so they are read when the answer runs.
	public void pay(string itemInfo)
	{
		requested.Add(itemInfo);
		string order = next_pay_order;
		next_pay_order = null;
		MainThread.Post(() =>
		{
			if (order == null) pay_failscallback();
			else pay_successcallback(order);
		});
	}

	// Test-only: the next pay() answers paid with this order info.
	public void answer_next_pay_paid(string orderInfo)
	{
		next_pay_order = orderInfo;
	}

	public void unemg_pay(int packIndex)
	{
	}

	public void Event(string name)
	{
	}
}
