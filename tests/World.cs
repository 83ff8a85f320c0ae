// Test helper: a fresh world for each test, with the start program's scenes and prefabs, its own
// PlayerPrefs file and master-server folder, and the game's static fields back at their first values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
	static readonly Dictionary<FieldInfo, object> statics = new Dictionary<FieldInfo, object>();
	public static StringWriter Output;

	/// <summary>Resets everything (PlayerPrefs too, unless keepPrefs: a restart), registers the scenes and loads the level; returns the command runner.</summary>
	public static Commands Start(int level = 0, bool guiMain = false, bool keepPrefs = false)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("UNITY_PREFS", Path.Combine(dir, "prefs.txt"));
		Environment.SetEnvironmentVariable("UNITY_MASTER", Path.Combine(dir, "master"));
		Environment.SetEnvironmentVariable("UNITY_DATA", dir);
		Host.Reset();
		// After the reset: tearing the last world down may still write its prefs.
		if (!keepPrefs) File.Delete(Path.Combine(dir, "prefs.txt"));
		ResetStatics();
		Scenes.Register(guiMain);
		Output = new StringWriter();
		Console.SetOut(Output);
		Application.LoadLevel(level);
		return new Commands(Output);
	}

	static void ResetStatics()
	{
		var fields = typeof(GameManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (statics.Count == 0)
			foreach (var f in fields) statics[f] = Fresh(f.GetValue(null));
		foreach (var p in statics) p.Key.SetValue(null, Fresh(p.Value));
	}

	// A fresh copy of the first value's objects too (GunDefinition.AllGuns' guns, Helpers' terrain):
	// the runtime runs a type initializer only once, even when invoked again.
	static object Fresh(object v)
	{
		var array = v as Array;
		if (array != null && !array.GetType().GetElementType().IsValueType && array.GetType().GetElementType() != typeof(string))
		{
			var clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			var copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) != null) copy.SetValue(clone.Invoke(copy.GetValue(i), null), i);
			return copy;
		}
		return v is System.Collections.IDictionary ? Activator.CreateInstance(v.GetType(), v) : v;
	}

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
