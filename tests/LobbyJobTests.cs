using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyJobTests
{
	const string Enter = "click Splash";

	static HostData[] Rooms(Commands run, string type)
	{
		MasterServer.RequestHostList(type);
		run.Run("wait 0.1");
		return MasterServer.PollHostList();
	}

	static bool Drawn(string kind, string text) { return GUI.LastFrame.Any(e => e.kind == kind && e.text == text); }

	static Commands Arena()
	{
		var run = World.Start();
		run.Run("type txtName Ann", "click btnSinglePlayer", "wait 3", Enter, "wait 1");
		return run;
	}

	// Single player hosts one connection, registers its room and enters the arena.
	[Fact]
	public void SinglePlayerHostsRegistersAndEnters()
	{
		var run = Arena();
		run.Run("click bntJoinDMGame");
		var room = Rooms(run, "buildit3SP1").Single();
		Assert.Equal(new object[] { "Ann's room", "buildit3SinglePlayer", 2, 1 }, new object[] { room.gameName, room.comment, room.playerLimit, PlayerPrefs.GetInt("SPlayer") });
		Assert.True(Network.isServer && Application.loadedLevel == 1 && Commands.Control("pnlHud").IsVisible);
	}

	// The arena opens first with GUIMain; the global page unlocks after 2.5 s; create hosts under the
	// typed name, and that room's button on another instance joins it with a player of its own.
	[Fact]
	public void GuiMainGlobalWaitsCreatesUnderTypedNameAndARoomButtonJoins()
	{
		var run = World.Start(1, true);
		run.Run("gui tabla 1 Global", "wait 2.3");
		Assert.False(Drawn("Button", "create"));
		run.Run("wait 0.3", "guitype playerNameTextF Bob");
		Assert.True(Drawn("Button", "create"));
		run.Run("gui create", "wait 0.1");
		Assert.Equal("Bob's room", Rooms(run, "BlockShooter3d").Single().gameName);
		Assert.Equal("Bob", PlayerPrefs.GetString("playerName"));
		Assert.Empty(GUI.LastFrame);
		run.RealTime = true;
		using var b = new Peer("b", "guimain");
		b.Send("gui tabla 1 Global", "wait 3", "gui Bob's room", "wait 1", "scene", "ready");
		Assert.True(b.WaitFor("unknown command: ready", run), b.Output);
		run.Run("wait 0.2");
		Assert.Contains("  Bob (", b.Output);
		Assert.Contains("  imeIgraca (", b.Output);
		Assert.Equal(new[] { "Bob", "imeIgraca" }, Object.FindObjectsOfType<HealthAndDamage>().Select(p => p.name));
		Assert.DoesNotContain("Exception", b.Output + World.Output);
	}

	// The local page refuses the untouched placeholder; a room another instance created under a
	// password (none was there) is listed under it, and its button joins; leaving brings the menu back.
	[Fact]
	public void GuiMainLocalRefusesPlaceholderThenListsAndJoinsTheRoomOfThePassword()
	{
		var run = World.Start(1, true);
		run.RealTime = true;
		using var c = new Peer("c", "guimain");
		c.Send("gui tabla 1 Local", "guitype passwordTextF abc", "gui find room", "wait 3", "gui create", "wait 0.5", "ready");
		run.Run("gui tabla 1 Local", "wait 0.1", "gui find room", "wait 3");
		Assert.True(Drawn("Label", "you must enter password"));
		Assert.False(Drawn("Button", "create"));
		Assert.True(c.WaitFor("unknown command: ready", run), c.Output);
		run.Run("guitype passwordTextF abc", "gui find room", "wait 2.6");
		Assert.True(Drawn("Button", "imeIgraca's room"));
		Assert.False(Drawn("Button", "create"));
		run.Run("gui imeIgraca's room", "wait 1");
		Assert.Equal(2, Object.FindObjectsOfType<HealthAndDamage>().Length);
		Assert.Equal("abc", PlayerPrefs.GetString("localRoomPassword"));

		// Leaving reloads the arena with one manager and its menu.
		run.Run("send manager BackToMainMenu", "wait 1");
		Assert.Single(Object.FindObjectsOfType<GameManager>());
		Assert.True(Drawn("Button", "tabla 1 Global"));
	}

	// A line sent in the chat window reaches the other instance with the sender's name.
	[Fact]
	public void ChatLineReachesTheOtherPlayer()
	{
		var run = World.Start();
		run.RealTime = true;
		run.Run("type txtName Ann", "click btnDeathmatch", "type txtPassword abc", "click btnCreate", "wait 3", Enter, "wait 1", "click bntJoinDMGame");
		using var b = new Peer("b");
		b.Send("type txtName Bob", "click btnDeathmatch", "type txtPassword abc", "click btnSearch", "wait 1", "click btnJoin", "wait 3", Enter,
			"wait 1", "click bntJoinDMGame", "wait 1", "guitype textfield hi", "gui Send", "wait 1", "show");
		Assert.True(b.WaitFor("gui Label: Bob: hi", run, 30));
		run.Run("wait 0.5", "guitype textfield hey", "gui Send", "wait 0.1");
		Assert.True(Drawn("Label", "Bob: hi") && Drawn("Label", "Ann: hey") && Drawn("TextField", ""));
	}

	// The chat window stays off until the options wake; the switch saves Chat and hides or shows the chat,
	// also on the next run.
	[Fact]
	public void ChatSwitchSavesAndHidesOrShows()
	{
		var run = Arena();
		var chat = GameObject.Find("ServerCore").GetComponent<CommunicationWindow>();
		Assert.False(chat.enabled);
		run.Run("click bntJoinDMGame", "wait 0.1");
		Assert.True(chat.enabled);
		run.Run("click btnMenu", "click lstChat", "click btnCloseOptions");
		Assert.Equal(0, PlayerPrefs.GetInt("Chat"));
		Assert.False(Commands.Control("pnlChat").IsVisible);
		run.Run("click btnMenu", "click lstChat", "click btnCloseOptions");
		Assert.Equal(1, PlayerPrefs.GetInt("Chat"));
		Assert.True(Commands.Control("pnlChat").IsVisible);

		// Switched off, it stays off on the next run.
		run.Run("click btnMenu", "click lstChat", "click btnCloseOptions");
		run = World.Start(keepPrefs: true);
		run.Run("click btnSinglePlayer", "wait 3", Enter, "wait 1", "click bntJoinDMGame", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("Chat"));
		Assert.False(Commands.Control("pnlChat").IsVisible);
	}

	// A player who never chose gets the chat shown when a cooperative game starts.
	[Fact]
	public void ChatShownInACooperativeGameWithoutASavedChoice()
	{
		var run = World.Start();
		run.Run("type txtName Ana", "type txtPassword abc", "click btnCreate", "wait 3", Enter, "click btnRedTeam",
			"click btnJoinGame", "wait 0.5", "click bntJoinDMGame", "wait 1");
		Assert.True(Commands.Control("pnlChat").IsVisible);
		Assert.Equal(1, PlayerPrefs.GetInt("Chat"));
	}
}
