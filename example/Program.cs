// The start: the host's part of the game. It registers the scenes and prefabs, loads level 0, runs
// frames in real time and carries out the commands typed on standard input between frames.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		bool guiMain = args.Contains("guimain");
		Scenes.Register(guiMain);
		// With guimain the arena, the scene whose menu GUIMain is, opens first.
		Application.LoadLevel(guiMain ? 1 : 0);
		var lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = System.Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		var commands = new Commands(System.Console.Out);
		var clock = Stopwatch.StartNew();
		for (long frame = 0; ; frame++)
		{
			string next;
			// One command a frame, as a player's input comes in frames.
			if (commands.Idle && lines.TryTake(out next))
			{
				// As in the engine, an exception in a handler is logged and the game goes on.
				try { if (!commands.Execute(next)) return; }
				catch (System.Exception e) { UnityEngine.Debug.LogException(e); }
			}
			if (commands.Idle && lines.IsCompleted) return;
			Host.Step();
			commands.FrameDone();
			int ahead = (int)((frame + 1) * Time.deltaTime * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0) Thread.Sleep(ahead);
		}
	}
}
