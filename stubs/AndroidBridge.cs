// Stand-in for Unity's Android bridge (AndroidJavaClass / AndroidJavaObject). There is no Java side:
// every Call is recorded in AndroidJavaObject.calls. The store SDK behind it answers as the real
// one does, by a message to the game object named in "setGameObjectName", posted to the next frame:
// "pay" answers UNPAID (purchaseFailedEvent "1");
// "purchase" (the Google store) answers UNPAID (OnPurchasFail "1"), unless a test sets
// next_purchase_receipt: then that one purchase answers paid (verifyPurchase with the receipt);
// "login" answers LoginCallBackEvent with login_reply, "0,0,1" (no account) unless a test sets one;
// the Google SDK's "loginGoogle" answers OnSuccess with google_login_reply ("uid|session"; "0|0",
// no Google account, unless a test sets one),
// "initBill" onInitBillSuccess, and "searchBill" noVerifyPurchase, unless a test sets lost_orders:
// then that one search answers verifyLastPayinfos with them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public class CallRecord
		{
			public string method;
			public object[] args;
		}

		// Test-visible: every call made through the bridge, oldest first.
		public static readonly List<CallRecord> calls = new List<CallRecord>();
		// Test-only: the SDK's answer to the next "login" ("session,uid,type"; type "0" = signed in).
		public static string login_reply = "0,0,1";
		// Test-only: the Google SDK's answer to the next "loginGoogle" ("uid|session").
		public static string google_login_reply = "0|0";
		// Test-only: the receipt the next "purchase" answers paid with.
		public static string next_purchase_receipt;
		// Test-only: the lost orders (the SDK's JSON list) the next "searchBill" answers with.
		public static string lost_orders;
		static string receiver;

		public void Call(string methodName, params object[] args)
		{
			calls.Add(new CallRecord { method = methodName, args = args });
			if (methodName == "setGameObjectName") receiver = (string)args[0];
			else if (methodName == "pay") send_message("purchaseFailedEvent", "1");
			else if (methodName == "purchase") answer_once(ref next_purchase_receipt, "verifyPurchase", "OnPurchasFail", "1");
			else if (methodName == "login") send_message("LoginCallBackEvent", login_reply);
			else if (methodName == "loginGoogle") send_message("OnSuccess", google_login_reply);
			else if (methodName == "initBill") send_message("onInitBillSuccess", "");
			else if (methodName == "searchBill") answer_once(ref lost_orders, "verifyLastPayinfos", "noVerifyPurchase", "");
		}

		// What a test set answers the one next call, then is cleared; else the SDK's plain answer.
		static void answer_once(ref string set_by_test, string method, string plain_method, string plain_arg)
		{
			string arg = set_by_test;
			set_by_test = null;
			if (arg == null) send_message(plain_method, plain_arg);
			else send_message(method, arg);
		}

		// The SDK's message to the game: the named object's script method that takes the string.
		static void send_message(string method, string arg)
		{
			string target = receiver;
			MainThread.Post(() =>
			{
				GameObject go = GameObject.Find(target);
				foreach (Component c in go.components.ToArray())
				{
					MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(string) }, null);
					if (m != null && c is MonoBehaviour) m.Invoke(c, new object[] { arg });
				}
			});
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)Activator.CreateInstance(typeof(T));
		}
	}
}
