// Stand-in for the outside network client library: ActionParam, ActionResult, NetWriter, NetReader,
// GameAction, ResponseContentType and Net. Written from the game's callers; it speaks to the server
// stand-in (GameServerStandIn.cs) over HTTP.
//
// Request: POST to the URL last given to NetWriter.SetUrl, body application/x-www-form-urlencoded
// with the fields ActionId, Sid (NetWriter.SessionID), Uid (NetWriter.UserID), then the action's
// own fields in the order it writes them.
//
// Reply bytes (little-endian):
//   header: int32 status (0 = success), string message; then the action's body.
//   int32 = 4 bytes, byte = 1, double = 8, int64 = 8,
//   string = int32 byte length + that many UTF-8 bytes,
//   record = int32 size of what follows + the record's bytes (records may nest).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

public enum ResponseContentType
{
	Stream,
	Json
}

public class ActionParam
{
	readonly Dictionary<string, object> values = new Dictionary<string, object>();

	public object this[string key]
	{
		get { object value; values.TryGetValue(key, out value); return value; }
		set { values[key] = value; }
	}

	public T Get<T>(string key)
	{
		return (T)Convert.ChangeType(this[key], typeof(T), CultureInfo.InvariantCulture);
	}
}

public class ActionResult
{
	readonly Dictionary<string, object> values = new Dictionary<string, object>();

	public object this[string key]
	{
		get { object value; values.TryGetValue(key, out value); return value; }
		set { values[key] = value; }
	}
}

public class NetWriter
{
	static string url;
	static string session_id = string.Empty;

	public static int UserID;

	public static string SessionID
	{
		get { return session_id; }
	}

	public static void setSessionID(string id)
	{
		session_id = id;
	}

	// The content type and the third argument are accepted and not used: every reply is read as the byte stream above.
	public static void SetUrl(string url, ResponseContentType type = ResponseContentType.Stream, bool flag = false)
	{
		NetWriter.url = url;
	}

	internal static string Url
	{
		get { return url; }
	}

	readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

	internal NetWriter(int action_id)
	{
		write("ActionId", action_id.ToString(CultureInfo.InvariantCulture));
		write("Sid", session_id);
		write("Uid", UserID.ToString(CultureInfo.InvariantCulture));
	}

	void write(string key, string value)
	{
		fields.Add(new KeyValuePair<string, string>(key, value));
	}

	public void writeInt32(string key, int value)
	{
		write(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public void writeInt64(string key, UInt64 value)
	{
		write(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public void writeString(string key, string value)
	{
		write(key, value);
	}

	internal HttpContent form()
	{
		return new FormUrlEncodedContent(fields);
	}
}

public class NetReader
{
	readonly BinaryReader reader;
	readonly Stack<long> record_ends = new Stack<long>();

	internal NetReader(byte[] data)
	{
		reader = new BinaryReader(new MemoryStream(data), Encoding.UTF8);
	}

	public int getInt()
	{
		return reader.ReadInt32();
	}

	public byte getByte()
	{
		return reader.ReadByte();
	}

	public double getDouble()
	{
		return reader.ReadDouble();
	}

	public long getLong()
	{
		return reader.ReadInt64();
	}

	public string readString()
	{
		int length = reader.ReadInt32();
		byte[] bytes = reader.ReadBytes(length);
		if (bytes.Length < length) throw new EndOfStreamException();
		return Encoding.UTF8.GetString(bytes);
	}

	// Reads the record's size and remembers where the record ends.
	public bool recordBegin()
	{
		int size = reader.ReadInt32();
		record_ends.Push(reader.BaseStream.Position + size);
		return true;
	}

	// Skips to the end of the open record; with no record open it does nothing.
	public void recordEnd()
	{
		if (record_ends.Count == 0) return;
		reader.BaseStream.Position = record_ends.Pop();
	}
}

public abstract class GameAction
{
	protected GameAction(int actionId)
	{
	}

	protected abstract void SendParameter(NetWriter writer, ActionParam actionParam);

	protected abstract void DecodePackage(NetReader reader);

	public abstract ActionResult GetResponseData();

	internal void write_request(NetWriter writer, ActionParam actionParam)
	{
		SendParameter(writer, actionParam);
	}

	internal void decode_reply(NetReader reader)
	{
		DecodePackage(reader);
	}
}

public class Net
{
	public static class NetType
	{
		public const int kBuyDiamond = 1039;
		public const int kGetRiverGodTaskReward = 1059;
		public const int kGetRiverGodTaskExtReward = 1060;
		public const int kExchangeByScore = 1303;
	}

	public static readonly Net Instance = new Net();

	static readonly HttpClient http = new HttpClient();

	// The last error reply (or failed request): its message and status (-1 when the HTTP request failed).
	public string LastError;
	public int LastErrorStatus;

	// Builds the class "Action"+actionId, sends its request and waits for the reply. On status 0 the
	// reply is decoded and the callback called at the start of the next frame (MainThread); on an error
	// the callback is not called. showLoading is accepted; there is no loading screen here.
	public void Send(int actionId, Action<ActionResult> callback, ActionParam actionParam = null, bool showLoading = true)
	{
		GameAction action = (GameAction)Activator.CreateInstance(action_type(actionId));
		NetWriter writer = new NetWriter(actionId);
		action.write_request(writer, actionParam);

		byte[] reply;
		try
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, NetWriter.Url);
			request.Content = writer.form();
			using (HttpResponseMessage response = http.Send(request))
			{
				response.EnsureSuccessStatusCode();
				MemoryStream body = new MemoryStream();
				response.Content.ReadAsStream().CopyTo(body);
				reply = body.ToArray();
			}
		}
		catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
		{
			report(actionId, -1, e.Message);
			return;
		}

		NetReader reader = new NetReader(reply);
		int status = reader.getInt();
		string message = reader.readString();
		if (status != 0)
		{
			report(actionId, status, message);
			return;
		}
		MainThread.Post(() =>
		{
			action.decode_reply(reader);
			callback(action.GetResponseData());
		});
	}

	void report(int actionId, int status, string message)
	{
		LastError = message;
		LastErrorStatus = status;
		Console.WriteLine("Net: action " + actionId + " failed, status " + status + ": " + message);
	}

	static Type action_type(int actionId)
	{
		string name = "Action" + actionId;
		foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type type = assembly.GetType(name);
			if (type != null) return type;
		}
		throw new InvalidOperationException("no class " + name);
	}
}
