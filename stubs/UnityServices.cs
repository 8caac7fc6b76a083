// Stand-in for Unity's services and assets: Debug, Time, Application, PlayerPrefs, Resources, WWW, Sprite, Animator, AudioSource, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 30f;
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Application
	{
		// Settable in the stand-in: the build would fix them.
		public static string bundleIdentifier { get; set; } = "com.example.game";
		public static string loadedLevelName { get; set; } = "";

		public static string streamingAssetsPath { get { return AppContext.BaseDirectory + "StreamingAssets"; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Path.Combine(Path.GetTempPath(), "unity_persistent", bundleIdentifier);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit() { }

		// Only the name changes: no scene is loaded.
		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	// Kept as JSON in Application.persistentDataPath, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> prefs
		{
			get
			{
				if (values == null)
					values = File.Exists(file)
						? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file))
						: new Dictionary<string, object>();
				return values;
			}
		}

		public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && (v is long || v is int) ? Convert.ToInt32(v) : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { prefs[key] = value; Save(); }
		public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
		public static void Save() { File.WriteAllText(file, JsonConvert.SerializeObject(prefs)); }
	}

	// Loaded assets. A test registers the prefab templates a scene would ship (stand-in only API).
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// A registered GameObject becomes a template: it gets no messages; Instantiate gives live copies.
		// Register it before adding components if its scripts must not Awake.
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go)
			{
				go.is_asset = true;
				EngineLoop.refresh(go);
			}
			assets[path] = asset;
		}

		// An unregistered "Prefabs/..." path gives a blank template; other paths give null.
		public static Object Load(string path)
		{
			if (assets.TryGetValue(path, out Object found)) return found;
			if (!path.StartsWith("Prefabs/")) return null;
			GameObject blank = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			blank.is_asset = true;
			assets[path] = blank;
			return blank;
		}
	}

	// Reads a local file path at once (the game reads its StreamingAssets tables).
	public class WWW
	{
		public WWW(string url)
		{
			try
			{
				text = File.ReadAllText(url);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public string error { get; private set; }
		public string text { get; private set; } = "";

		// The file was read whole at once: there is no download to free.
		public void Dispose() { }
	}

	// A blank placeholder: art is not part of the stand-in.
	public class Sprite : Object { }

	public class Animator : Behaviour
	{
		public void Play(string stateName, int layer, float normalizedTime) { }
	}

	public enum FFTWindow { Rectangular }

	public class AudioSource : Behaviour
	{
		// Silence.
		public float[] GetSpectrumData(int numSamples, int channel, FFTWindow window) { return new float[numSamples]; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
