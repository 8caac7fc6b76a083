// Stand-in for the Unity player loop: script messages, coroutines, Invoke and the frame step (EngineLoop is stand-in only).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Pending
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
		}

		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static int frame;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// One frame of 1/30 s (scaled by Time.timeScale).
		public static void Step()
		{
			frame++;
			// Each frame lasts exactly 1/30 s scaled by timeScale, unlike Unity, where deltaTime
			// follows the real time between frames.
			Time.deltaTime = 1f / 30f * Time.timeScale;
			Time.time += Time.deltaTime;
			MainThread.RunPending();
			foreach (MonoBehaviour mb in scripts.ToArray())
			{
				if (mb.started || !mb.enable_sent) continue;
				mb.started = true;
				send(mb, "Start");
			}
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (mb.started && mb.enable_sent) send(mb, "Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (coroutines.Contains(co) && co.ready()) co.step();
			foreach (Pending p in invokes.ToArray())
				if (p.due <= Time.time && invokes.Remove(p)) send(p.owner, p.method);
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		public static void RunFor(float seconds)
		{
			Run((int)Math.Ceiling(seconds * 30f - 0.001f));
		}

		public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Step();
			}
			return done();
		}

		// The app goes to the background (true) or comes back (false).
		public static void SendApplicationPause(bool pause)
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
			{
				if (!mb.enable_sent) continue;
				MethodInfo m = find(mb.GetType(), "OnApplicationPause", true);
				if (m != null) call(mb, m, new object[] { pause });
			}
		}

		internal static void send(MonoBehaviour mb, string message)
		{
			MethodInfo m = find(mb.GetType(), message, false);
			if (m != null) call(mb, m, null);
		}

		static void call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static MethodInfo find(Type type, string name, bool bool_arg)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + bool_arg;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type k = type; found == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == name && (bool_arg ? ps.Length == 1 && ps[0].ParameterType == typeof(bool) : ps.Length == 0))
					{
						found = m;
						break;
					}
				}
			methods[key] = found;
			return found;
		}

		// Brings the scripts of go and its children in line with their state: Awake once, OnEnable each time one turns on
		// (the game has no OnDisable or OnDestroy).
		internal static void refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) refresh_one(mb);
			foreach (Transform child in go.transform.children.ToArray())
				refresh(child.gameObject);
		}

		internal static void refresh_one(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			bool live = mb.gameObject.is_live();
			if (live && !mb.awoken)
			{
				mb.awoken = true;
				send(mb, "Awake");
			}
			bool on = mb.enabled && !mb.destroyed && mb.gameObject.is_live();
			if (on && !mb.enable_sent)
			{
				mb.enable_sent = true;
				send(mb, "OnEnable");
			}
			else if (!on) mb.enable_sent = false;
			if (!mb.gameObject.is_live()) coroutines.RemoveAll(co => co.owner == (object)mb);
		}

		internal static void destroy_tree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) destroy_component(c);
			foreach (Transform child in go.transform.children.ToArray()) destroy_tree(child.gameObject);
			go.destroyed = true;
			GameObject.all.Remove(go);
		}

		internal static void destroy_component(Component c)
		{
			if (c is MonoBehaviour mb)
				destroy_script(mb);
			c.destroyed = true;
		}

		static void destroy_script(MonoBehaviour mb)
		{
			scripts.Remove(mb);
			coroutines.RemoveAll(co => co.owner == (object)mb);
			invokes.RemoveAll(p => p.owner == (object)mb);
		}
	}
}
