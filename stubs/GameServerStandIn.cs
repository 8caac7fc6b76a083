// Stand-in for the game's server, which is not rebuilt: a small HTTP listener on this machine that
// records each request of the network client (Net.cs) and answers with the reply a run or test sets
// for that action id, in the reply byte format documented at the top of Net.cs.
// (Not named GameServer: the game's code declares a namespace GameServer.Script.Model.DataModel,
// and a type of that name in another assembly would clash with it.)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class ServerRequest
{
	public int ActionId;
	// Every form field of the request: ActionId, Sid, Uid and the action's own fields.
	public Dictionary<string, string> Params;
}

public class ReplyWriter
{
	readonly MemoryStream stream = new MemoryStream();
	readonly BinaryWriter writer;
	readonly Stack<long> record_starts = new Stack<long>();

	public ReplyWriter()
	{
		writer = new BinaryWriter(stream);
	}

	public void writeInt(int value)
	{
		writer.Write(value);
	}

	public void writeByte(byte value)
	{
		writer.Write(value);
	}

	public void writeDouble(double value)
	{
		writer.Write(value);
	}

	public void writeLong(long value)
	{
		writer.Write(value);
	}

	public void writeString(string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value);
		writer.Write(bytes.Length);
		writer.Write(bytes);
	}

	// Starts a record; its size is filled in by the matching recordEnd.
	public void recordBegin()
	{
		writer.Flush();
		record_starts.Push(stream.Position);
		writer.Write(0);
	}

	public void recordEnd()
	{
		writer.Flush();
		long start = record_starts.Pop();
		long end = stream.Position;
		stream.Position = start;
		writer.Write((int)(end - start - 4));
		writer.Flush();
		stream.Position = end;
	}

	internal byte[] ToArray()
	{
		writer.Flush();
		return stream.ToArray();
	}
}

public class GameServerStandIn
{
	HttpListener listener;
	readonly Dictionary<int, Action<ReplyWriter>> replies = new Dictionary<int, Action<ReplyWriter>>();
	readonly List<ServerRequest> requests = new List<ServerRequest>();

	// Listens on the scheme, host and port of url (e.g. GameSetting.GameHttpUrl), any path.
	public void Start(string url)
	{
		listener = new HttpListener();
		listener.Prefixes.Add(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
		listener.Start();
		HttpListener serving = listener;
		Thread thread = new Thread(() => serve(serving));
		thread.IsBackground = true;
		thread.Start();
	}

	// Answers every later request for actionId with status 0 and the body written by body.
	public void SetReply(int actionId, Action<ReplyWriter> body)
	{
		set(actionId, writer =>
		{
			writer.writeInt(0);
			writer.writeString(string.Empty);
			body(writer);
		});
	}

	// Answers every later request for actionId with this error status and message.
	public void SetError(int actionId, int status, string message)
	{
		set(actionId, writer =>
		{
			writer.writeInt(status);
			writer.writeString(message);
		});
	}

	void set(int actionId, Action<ReplyWriter> reply)
	{
		lock (replies) replies[actionId] = reply;
	}

	// A copy of the requests received so far, oldest first.
	public List<ServerRequest> Requests
	{
		get { lock (requests) return new List<ServerRequest>(requests); }
	}

	public ServerRequest LastRequest(int actionId)
	{
		lock (requests) return requests.FindLast(r => r.ActionId == actionId);
	}

	// Forgets the replies set and the requests received.
	public void Clear()
	{
		lock (replies) replies.Clear();
		lock (requests) requests.Clear();
	}

	void serve(HttpListener serving)
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = serving.GetContext();
			}
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
			{
				return;
			}
			answer(context);
		}
	}

	void answer(HttpListenerContext context)
	{
		byte[] reply;
		try
		{
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			ServerRequest request = new ServerRequest();
			request.Params = new Dictionary<string, string>();
			foreach (string key in form.AllKeys) request.Params[key] = form[key];
			request.ActionId = int.Parse(request.Params["ActionId"]);
			lock (requests) requests.Add(request);

			Action<ReplyWriter> set_reply;
			lock (replies) replies.TryGetValue(request.ActionId, out set_reply);
			ReplyWriter writer = new ReplyWriter();
			if (set_reply != null)
			{
				set_reply(writer);
			}
			else
			{
				writer.writeInt(1);
				writer.writeString("no reply set for action " + request.ActionId);
			}
			reply = writer.ToArray();
		}
		catch (Exception e)
		{
			// A fault in a reply body answers HTTP 500 rather than stopping the server thread.
			Console.WriteLine("GameServerStandIn: " + e);
			context.Response.StatusCode = 500;
			context.Response.Close();
			return;
		}
		context.Response.ContentType = "application/octet-stream";
		context.Response.ContentLength64 = reply.Length;
		context.Response.OutputStream.Write(reply, 0, reply.Length);
		context.Response.Close();
	}
}
