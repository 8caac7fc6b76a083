// Stand-in for Unity's main thread: work posted from elsewhere (network replies, chat deliveries)
// runs at the start of the next frame that the engine stand-in steps.
using System;
using System.Collections.Generic;

public static class MainThread
{
	static readonly Queue<Action> pending = new Queue<Action>();

	public static void Post(Action action)
	{
		lock (pending) pending.Enqueue(action);
	}

	public static void RunPending()
	{
		while (true)
		{
			Action next;
			lock (pending)
			{
				if (pending.Count == 0) return;
				next = pending.Dequeue();
			}
			next();
		}
	}
}
