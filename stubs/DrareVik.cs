// Stand-in for the outside chat SDK (namespace drarevik): one logged-in account per process, text
// messages on channels, results delivered to observers at the start of the next frame (MainThread).
// The SDK's data types GLTarget, GLMessage and GLError are the game's own copy (drarevik/drarevik.cs
// in the game's code), which this library cannot reference, so it builds and reads them by reflection.
// Observer handlers are private methods found by name and parameter types (as listed in GLObserver).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace drarevik
{
	public enum GLTargetType
	{
		User,
		Channel
	}

	public enum GLErrorCode
	{
		None,
		NotInChannel
	}

	public enum GLMessageType
	{
		Text
	}

	public enum GLMessageStatus
	{
		Sent
	}

	public class DrareVikObserver
	{
	}

	public static class DrareVik
	{
		static readonly List<DrareVikObserver> observers = new List<DrareVikObserver>();
		static readonly HashSet<string> channels = new HashSet<string>();
		static string account;
		static string nickname;
		static string avatar;
		static string extra_info;
		static uint message_id;

		public static void Init(string appKey)
		{
		}

		public static void EnableLog(bool enable)
		{
		}

		public static void ClearCache()
		{
		}

		public static void AddObserver(DrareVikObserver observer)
		{
			observers.Add(observer);
		}

		public static void RemoveObserver(DrareVikObserver observer)
		{
			observers.Remove(observer);
		}

		public static void Login(string account)
		{
			DrareVik.account = account;
			nickname = account;
			notify("OnLogin", new[] { type("GLTarget"), type("GLError") }, self(), null);
		}

		public static void SetProfile(string nickname, string avatar, string extraInfo)
		{
			DrareVik.nickname = nickname;
			DrareVik.avatar = avatar;
			extra_info = extraInfo;
		}

		public static void Logout()
		{
			account = null;
			channels.Clear();
			notify("OnLogout", new[] { type("GLError") }, new object[] { null });
		}

		public static void JoinChannel(string channel)
		{
			channels.Add(channel);
			notify("OnJoinChannel", new[] { type("GLTarget"), type("GLError") }, target(GLTargetType.Channel, channel), null);
		}

		public static void LeaveChannel(string channel)
		{
			channels.Remove(channel);
			notify("OnLeaveChannel", new[] { type("GLTarget"), type("GLError") }, target(GLTargetType.Channel, channel), null);
		}

		// Sends as the logged-in account: the observers get OnSendMessage, with an error when the
		// receiver is a channel not joined. A message sent is not echoed back as received.
		public static void SendText(object receiver, string text, string extra)
		{
			dynamic to = receiver;
			object message = text_message(self(), receiver, text, extra);
			object error = null;
			if (account == null || (to.Type == GLTargetType.Channel && !channels.Contains((string)to.Account)))
			{
				dynamic not_in_channel = Activator.CreateInstance(type("GLError"));
				not_in_channel.Code = GLErrorCode.NotInChannel;
				not_in_channel.Description = "not in channel " + (string)to.Account;
				error = not_in_channel;
			}
			notify("OnSendMessage", new[] { type("GLMessage"), type("GLError") }, message, error);
		}

		// Test-only: another player's text arrives on a channel. Observers get OnReceiveMessage only
		// when this account has joined that channel.
		public static void receive_text(string sender_account, string sender_nickname, string channel, string text, string extra)
		{
			if (account == null || !channels.Contains(channel)) return;
			dynamic sender = target(GLTargetType.User, sender_account);
			sender.Nickname = sender_nickname;
			object message = text_message(sender, target(GLTargetType.Channel, channel), text, extra);
			notify("OnReceiveMessage", new[] { type("GLMessage") }, message);
		}

		static object self()
		{
			dynamic user = target(GLTargetType.User, account);
			user.Nickname = nickname;
			user.Avatar = avatar;
			user.ExtraInfo = extra_info;
			return user;
		}

		static object target(GLTargetType target_type, string name)
		{
			dynamic result = Activator.CreateInstance(type("GLTarget"));
			result.Type = target_type;
			result.Account = name;
			return result;
		}

		static object text_message(object sender, object receiver, string text, string extra)
		{
			dynamic message = Activator.CreateInstance(type("GLMessage"));
			message.Type = GLMessageType.Text;
			message.Status = GLMessageStatus.Sent;
			message.Sender = (dynamic)sender;
			message.Receiver = (dynamic)receiver;
			message.Id = ++message_id;
			message.Date = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			message.Text = text;
			message.ExtraText = extra;
			return message;
		}

		// The game's copy of an SDK data type, e.g. "GLTarget".
		static Type type(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type found = assembly.GetType("drarevik." + name);
				if (found != null) return found;
			}
			throw new InvalidOperationException("no type drarevik." + name);
		}

		// Calls the handler on each observer at the start of the next frame.
		static void notify(string handler, Type[] parameter_types, params object[] args)
		{
			MainThread.Post(() =>
			{
				foreach (DrareVikObserver observer in observers.ToArray())
				{
					for (Type t = observer.GetType(); t != null; t = t.BaseType)
					{
						MethodInfo method = t.GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameter_types, null);
						if (method == null) continue;
						method.Invoke(observer, BindingFlags.DoNotWrapExceptions, null, args, null);
						break;
					}
				}
			});
		}
	}
}
