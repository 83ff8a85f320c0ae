using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The score goes to the score-service stand-in (started here, on 127.0.0.1:11148) only for a
// player marked logged in.
public class ScoreTests
{
	static string dir;

	static Commands Options(int loggedIn)
	{
		var run = World.Start();
		dir = Path.GetDirectoryName(Environment.GetEnvironmentVariable("UNITY_PREFS"));
		File.Delete(Path.Combine(dir, "scores.txt"));
		PlayerPrefs.SetInt("LoggedIn", loggedIn);
		PlayerPrefs.SetString("userEmail", "ana@example.org");
		PlayerPrefs.SetInt("myBuildItScore", 42);
		run.Run("type txtName Ana", "click btnSinglePlayer", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame", "wait 0.5", "click btnMenu");
		run.RealTime = true;
		return run;
	}

	// Starts the score-service stand-in, sends the score from the options and returns what the service printed.
	static string SendWithService(Commands run)
	{
		string dll = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/ScoreService/bin/Debug/net10.0/ScoreService.dll");
		using (var service = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\"") { WorkingDirectory = dir, RedirectStandardOutput = true }))
		{
			service.StandardOutput.ReadLine();
			run.Run("click btnSendScore", "wait 1");
			service.Kill();
			return service.StandardOutput.ReadToEnd();
		}
	}

	static string Info { get { return World.Find<GameManager>().lblInfo.Text; } }

	[Fact]
	public void LoggedInPlayersScoreIsPostedAndKept()
	{
		Assert.Equal("Ana 42", SendWithService(Options(1)).Trim());
		Assert.Equal("Success! You score is posted!", Info);
		Assert.Equal("Ana\t42", File.ReadAllText(Path.Combine(dir, "scores.txt")).Trim());
	}

	// Not logged in: nothing reaches the running service; logged in with it stopped: the failure.
	[Fact]
	public void NothingIsSentWhenLoggedOutAndAFailureShowsWithoutTheService()
	{
		var run = Options(0);
		Assert.Equal("", SendWithService(run));
		Assert.Equal("", Info);
		PlayerPrefs.SetInt("LoggedIn", 1);
		run.Run("click btnSendScore", "wait 1");
		Assert.StartsWith("Failed to post the score!", Info);
	}
}
