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

	/// <summary>Resets everything, registers the scenes and loads the level; returns the command runner.</summary>
	public static Commands Start(int level = 0, bool guiMain = false)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("UNITY_PREFS", Path.Combine(dir, "prefs.txt"));
		Environment.SetEnvironmentVariable("UNITY_MASTER", Path.Combine(dir, "master"));
		Environment.SetEnvironmentVariable("UNITY_DATA", dir);
		File.Delete(Path.Combine(dir, "prefs.txt"));
		Host.Reset();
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
			foreach (var f in fields) statics[f] = f.GetValue(null);
		else
			foreach (var p in statics) p.Key.SetValue(null, p.Value);
		// Fresh objects too (GunDefinition.AllGuns' guns, Helpers' terrain), not only the references.
		foreach (var t in statics.Keys.Select(f => f.DeclaringType).Distinct()) if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
	}

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
