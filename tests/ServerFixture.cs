// The game server stand-in shared by the whole test process, started once on
// GameSetting.GameHttpUrl, and a helper that sends an action as the screens do and runs
// engine frames until its callback ran.
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public static class Server
{
	static readonly object gate = new object();
	static GameServerStandIn server;

	public static GameServerStandIn get()
	{
		lock (gate)
		{
			if (server == null)
			{
				server = new GameServerStandIn();
				try
				{
					server.Start(GameSetting.GameHttpUrl);
				}
				catch (HttpListenerException)
				{
					// Another test run on this machine holds the port: this run takes a free one.
					GameSetting.GameHttpUrl = "http://127.0.0.1:" + free_port() + "/";
					server.Start(GameSetting.GameHttpUrl);
				}
			}
			return server;
		}
	}

	// Sends the action as the screens do (SetUrl, then Net.Instance.Send) and returns what its
	// callback got; throws when the callback did not run.
	public static ActionResult send(int actionId, ActionParam actionParam = null)
	{
		get();
		bool called = false;
		ActionResult result = null;
		NetWriter.SetUrl(GameSetting.GameHttpUrl, ResponseContentType.Stream, true);
		Net.Instance.Send(actionId, r => { result = r; called = true; }, actionParam, true);
		EngineLoop.RunUntil(() => called, 10);
		if (!called) throw new Exception("action " + actionId + ": callback did not run; " + Net.Instance.LastError);
		return result;
	}

	// 1034: diamond packs 1..6; pack 1 never bought (its bonus is due), the others bought before.
	public static void write_1034(ReplyWriter w)
	{
		int[] count = { 60, 300, 680, 1280, 3280, 6480 };
		Program.records(w, 6, (r, i) => {
			r.writeInt(i + 1); r.writeInt(count[i]); r.writeString("pack " + (i + 1)); r.writeInt(count[i] / 10);
			r.writeByte((byte)(i == 0 ? 0 : 1)); r.writeInt(count[i]);
		});
	}

	static int free_port()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}
}
