// Test helper: a second instance of the start program in its own process, with its own PlayerPrefs
// file and the test's master-server folder, fed typed commands on standard input.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

public sealed class Peer : IDisposable
{
	readonly Process process;
	readonly StringBuilder output = new StringBuilder();

	public Peer(string name, params string[] args)
	{
		string dir = Path.GetDirectoryName(Environment.GetEnvironmentVariable("UNITY_PREFS"));
		var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = dir };
		info.ArgumentList.Add(typeof(Program).Assembly.Location);
		foreach (string a in args) info.ArgumentList.Add(a);
		string prefs = Path.Combine(dir, name + "-prefs.txt");
		File.Delete(prefs);
		info.Environment["UNITY_PREFS"] = prefs;
		info.Environment["UNITY_MASTER"] = Environment.GetEnvironmentVariable("UNITY_MASTER");
		info.Environment["UNITY_DATA"] = dir;
		process = Process.Start(info);
		process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
		process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
	}

	public string Output { get { lock (output) return output.ToString(); } }

	public void Send(params string[] lines)
	{
		foreach (string line in lines) process.StandardInput.WriteLine(line);
		process.StandardInput.Flush();
	}

	/// <summary>Waits in real time, stepping this process's frames meanwhile, until the peer printed the text.</summary>
	public bool WaitFor(string text, Commands local, float seconds = 20)
	{
		var clock = Stopwatch.StartNew();
		while (clock.Elapsed.TotalSeconds < seconds)
		{
			if (Output.Contains(text)) return true;
			if (local != null) local.Run("wait 0.1");
			else Thread.Sleep(100);
		}
		return false;
	}

	public void Dispose()
	{
		try { Send("quit"); process.WaitForExit(3000); } catch (IOException) { }
		if (!process.HasExited) process.Kill(true);
	}
}
