using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Two instances and the lobby's connections; two-process tests run a Peer in real time.
public class ConnectionTests
{
	static HostData[] Rooms(Commands run, string type)
	{
		MasterServer.RequestHostList(type);
		run.Run("wait 0.1");
		return MasterServer.PollHostList();
	}

	static bool Until(Commands run, Func<bool> ok, float seconds = 20)
	{
		var clock = Stopwatch.StartNew();
		while (!ok()) { if (clock.Elapsed.TotalSeconds > seconds) return false; run.Run("wait 0.1"); }
		return true;
	}

	static string[] Names(dfScrollPanel list) { return list.Controls.Select(c => c.GetComponentInChildren<dfLabel>().Text.Trim()).ToArray(); }

	static string WhoJoined { get { return World.Find<GameManager>().lblWhoJoined.Text; } }

	// A creates room `abc`; B, another process, finds `A's room` at 1/6 and joins; both see the
	// join and both names in the team panel; B leaves and A sees it.
	[Fact]
	public void TwoInstancesPlayTogether()
	{
		var run = World.Start();
		run.RealTime = true;
		run.Run("type txtName Alice", "type txtPassword abc", "click btnCreate", "wait 1", "click Splash");
		using var b = new Peer("b");
		b.Send("type txtName Bob", "type txtPassword abc", "click btnSearch", "wait 1", "show", "click btnJoin", "wait 1", "show", "click Splash", "click btnLeaveTeam");
		Assert.True(Until(run, () => WhoJoined == "Bob joined the game!"));
		var gm = World.Find<GameManager>();
		Assert.True(gm.lblWhoJoined.IsVisible);
		Assert.Equal(new[] { "Alice", "Bob" }, Names(gm.spnlNeutralTeam));
		Assert.True(Until(run, () => WhoJoined == "Bob left the game!"));
		run.Run("wait 0.1");
		Assert.Equal(new[] { "Alice" }, Names(gm.spnlNeutralTeam));
		foreach (string seen in new[] { "lblRoomName [dfLabel]: Alice's room", "lblRoomPlayers [dfLabel]: 1/6", "lblWhoJoined [dfLabel, colour green]: Bob joined the game!",
			"lblPName [dfLabel]: Alice", "lblPName [dfLabel]: Bob", "clicked btnLeaveTeam" })
			Assert.Contains(seen, b.Output);
	}

	// With no room quick play hosts after 5 s (deathmatch: buildit3DM1); the next player's quick play joins it.
	[Fact]
	public void QuickPlayHostsWhenNoRoomThenTheNextPlayerJoins()
	{
		var run = World.Start();
		run.Run("type txtName Ann", "click btnDeathmatch", "click btnPlay", "wait 4.9");
		Assert.False(Network.isServer);
		run.Run("wait 1", "click Splash");
		var room = Rooms(run, "buildit3DM1").Single();
		Assert.Equal(new object[] { true, "Ann's room", "buildit3DeathMatch" }, new object[] { Network.isServer, room.gameName, room.comment });
		run.RealTime = true;
		using var b = new Peer("b");
		b.Send("type txtName Bob", "click btnDeathmatch", "click btnPlay");
		Assert.True(Until(run, () => Names(World.Find<GameManager>().spnlDeathMatch).Any(n => n.StartsWith("Bob"))));
		Assert.Equal(2, Rooms(run, "buildit3DM1").Single().connectedPlayers);
	}

	// A full room of the table is not joined: quick play hosts at once instead.
	[Fact]
	public void QuickPlayHostsAtOnceWhenEveryRoomIsFull()
	{
		var run = World.Start();
		run.RealTime = true;
		using var a = new Peer("a");
		a.Send("send ServerCore CreateRoomGlobal Ann 1 1");
		Assert.True(Until(run, () => Rooms(run, "1").Length == 1));
		// The peer holds the game's port on this machine, so this instance hosts on the next one.
		typeof(ServerControl).GetField("port", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(World.Find<ServerControl>(), 23467);
		run.Run("type txtName Bob", "click btnPlay", "wait 1");
		Assert.True(Network.isServer);
		Assert.Equal(new[] { "Ann's room", "Bob's room" }, Rooms(run, "1").Select(r => r.gameName).OrderBy(n => n));
	}

	// A search lists only the rooms of the typed password, a row each; a full room's Join is locked.
	[Fact]
	public void PasswordSearchListsTheRoomsAndLocksAFullOne()
	{
		var run = World.Start();
		World.Find<ServerControl>().CreateRoomLocal("abc", "Ann", 1, 1);
		run.Run("type txtPassword abd", "click btnSearch", "wait 0.1");
		var list = World.Find<DfManager>().roomList;
		Assert.Empty(list.Controls);
		run.Run("type txtPassword abc", "click btnSearch", "wait 0.1", "click btnSearch", "wait 0.1", "show", "click btnJoin", "wait 1");
		Assert.Single(list.Controls);
		string output = World.Output.ToString();
		foreach (string seen in new[] { "lblRoomName [dfLabel]: Ann's room", "lblRoomPlayers [dfLabel]: 1/1", "lblRoomLocation [dfLabel]: 1", "could not do: clicked btnJoin" })
			Assert.Contains(seen, output);
		Assert.False(PlayerPrefs.HasKey("SPlayer"));
	}

	// Create hosts under buildit3 + password with the table key as comment; the
	// splash shows its progress and `Click to continue!`, a click enters, and the host has its own record.
	[Fact]
	public void CreateHostsRegistersAndEntersThroughTheSplash()
	{
		var run = World.Start();
		run.Run("type txtName Ann", "type txtPassword xyz", "click btnDeathmatch", "click btnCreate");
		var slider = (dfSlider)Commands.Control("SplashSlider");
		var progress = Enumerable.Range(0, 5).Select(i => { Host.Step(); return slider.Value; }).ToList();
		Assert.Contains(progress, v => v > 0 && v < 1);
		Assert.Equal(1, progress.Last());
		run.Run("wait 0.6");
		Assert.Equal("Click to continue!", ((dfLabel)Commands.Control("SplashText")).Text);
		run.Run("click Splash", "wait 0.1");
		Assert.Null(Commands.Control("Splash"));
		var room = Rooms(run, "buildit3xyz").Single();
		Assert.Equal(new object[] { true, 1, "Ann's room", "buildit3DM1", 6, 1 },
			new object[] { Network.isServer, Application.loadedLevel, room.gameName, room.comment, room.playerLimit, room.connectedPlayers });
		Assert.True(Commands.Control("pnlDeathMatch").IsVisible);
		Assert.Equal("Ann", Names(World.Find<GameManager>().spnlDeathMatch).Single().Split(' ')[0]);
	}

	// A refused connection is tried four times in all, then the lobby comes back.
	[Fact]
	public void RefusedJoinIsTriedFourTimesThenTheLobbyComesBack()
	{
		var run = World.Start();
		run.RealTime = true;
		World.Find<DfManager>().JoinTeamLocal(new HostData { gameName = "gone", ip = new[] { "127.0.0.1" }, port = 1 });
		Assert.True(Until(run, () => World.Output.ToString().Contains("Could not connect") && Application.loadedLevel == 0));
		run.Run("wait 0.5");
		Assert.Equal(4, Regex.Matches(World.Output.ToString(), "Could not connect to server: ConnectionFailed").Count);
		Assert.True(Commands.Control("btnCreate").IsVisible);
	}

	// A player who leaves from the menu saves its kills, clears its terrain and is back in the lobby;
	// the host shows `Bob left the game!` and drops Bob's avatar, which a later joiner does not get.
	[Fact]
	public void LeaverSavesKillsAndTheOthersDropItsAvatar()
	{
		var run = World.Start();
		run.RealTime = true;
		using var a = new Peer("a");
		a.Send("type txtName Ann", "type txtPassword abc", "click btnDeathmatch", "click btnCreate", "wait 1", "click Splash");
		Assert.True(Until(run, () => Rooms(run, "buildit3abc").Length == 1));
		string[] join = { "type txtName Bob", "type txtPassword abc", "click btnDeathmatch", "click btnSearch", "wait 0.5", "click btnJoin", "wait 1.5", "click Splash" };
		run.Run(join);
		run.Run("click bntJoinDMGame", "wait 0.5");
		Assert.Equal(5, Helpers.GetCountryCubeId(19, 0, 19));
		Helpers.GetShooter().GetComponent<HealthAndDamage>().myAllKills = 3;
		a.Send("scene");
		Assert.True(a.WaitFor("  Bob (", run));
		run.Run("click btnMenu", "click btnLeave", "wait 0.5");
		Assert.Equal(new object[] { 0, 3, 0 }, new object[] { Application.loadedLevel, PlayerPrefs.GetInt("allPlayerKills"), Helpers.GetCountryCubeId(19, 0, 19) });
		int mark = a.Output.Length;
		a.Send("show", "scene", "end");
		Assert.True(a.WaitFor("unknown command: end", run));
		Assert.Contains("lblWhoJoined [dfLabel, colour red]: Bob left the game!", a.Output.Substring(mark));
		Assert.DoesNotContain("  Bob (", a.Output.Substring(mark));
		run.Run(join);
		Assert.True(Network.isClient);
		Assert.DoesNotContain(Host.Objects, o => o.GetComponent<HealthAndDamage>() != null);
	}

	// The team panel, the deathmatch panel, the menu and the app pausing each disconnect and bring
	// back a working lobby, the room gone from the list.
	[Fact]
	public void EveryWayOutDisconnectsAndReturnsToTheLobby()
	{
		string[][] ways = {
			new[] { "click btnCooperative", "click btnLeaveTeam" },
			new[] { "click btnDeathmatch", "click btnBack" },
			new[] { "click btnDeathmatch", "click bntJoinDMGame", "click btnMenu", "click btnLeave" },
			new[] { "click btnDeathmatch", "send ServerCore OnApplicationPause true" } };
		foreach (var way in ways)
		{
			var run = World.Start();
			run.Run(way[0], "type txtPassword abc", "click btnCreate", "wait 1", "click Splash");
			run.Run(way.Skip(1).ToArray());
			Assert.Equal(new object[] { false, 0 }, new object[] { Network.isServer, Application.loadedLevel });
			Assert.Empty(Rooms(run, "buildit3abc"));
			// The lobby works again: a new room is entered through its splash.
			run.Run("click btnCreate", "wait 1", "click Splash", "wait 0.1");
			Assert.True(Network.isServer && Commands.Control("Splash") == null, way[1]);
		}
	}
}
