// Stand-in for the Unity engine: Application, Time, Debug, SystemInfo, Resources, TextAsset and
// PlayerPrefs, written from the game's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		internal static int level = -1;
		public static int loadedLevel { get { return level; } }
		public static int targetFrameRate { get; set; }
		public static string dataPath { get { return Environment.GetEnvironmentVariable("UNITY_DATA") ?? Directory.GetCurrentDirectory(); } }
		public static void LoadLevel(int index) { Host.LoadLevel(index); }
		public static AsyncOperation LoadLevelAsync(int index) { return Host.LoadLevelAsync(index); }
		/// <summary>
		/// An empty body, so the process keeps running, while Unity's Quit closes a built player.
		/// </summary>
		public static void Quit() { }
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed step of one thirtieth of a second, where Unity measures deltaTime from
		/// each real frame.
		/// </summary>
		public static readonly float deltaTime = 1f / 30f;
		public static int frameCount { get; private set; }
		public static float time { get { return frameCount * deltaTime; } }
		/// <summary>
		/// This is game time counted in frames, not wall-clock time as in Unity, so 30 steps give 1
		/// second however fast they run.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		internal static void Advance() { frameCount++; }
		internal static void Reset() { frameCount = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
				return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type type)
		{
			GameObject prefab = Host.Prefab(path);
			if (prefab != null && (type == null || type == typeof(GameObject) || type == typeof(Object))) return prefab;
			string dir = Path.GetDirectoryName(Path.Combine(Folder, path)), file = Path.GetFileName(path);
			string found = Directory.Exists(dir) ? Directory.GetFiles(dir, file + ".*").FirstOrDefault() : null;
			if (found != null)
			{
				if (found.EndsWith(".txt")) return new TextAsset { name = file, text = File.ReadAllText(found) };
				if (found.EndsWith(".wav")) return new AudioClip { name = file };
			}
			if (type == null || type.IsAbstract || type == typeof(Object)) return null;
			if (type == typeof(GameObject)) { var blank = new GameObject(file, true); blank.Attach(new Transform()); return blank; }
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = file;
			return o;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
		public static void UnloadAsset(Object asset) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FileName { get { return Environment.GetEnvironmentVariable("UNITY_PREFS") ?? "prefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FileName))
					foreach (string line in File.ReadAllLines(FileName))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		static void Write() { File.WriteAllLines(FileName, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value))); }
		static void Set(string key, string value) { Values[key] = value; Write(); }
		internal static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
		public static void DeleteAll() { Values.Clear(); Write(); }
		/// <summary>
		/// An empty body, because each Set, DeleteKey and DeleteAll already writes the file, while
		/// Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void Save() { }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string s; int v;
			return Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0)
		{
			string s; float v;
			return Values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}
	}
}
