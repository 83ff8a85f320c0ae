using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The arena on two instances: this process and a Peer; the game hosts on one port, so one side hosts.
public class ArenaNetTests
{
	const string Enter = "click Splash";

	static Commands Room(string mode)
	{
		var run = World.Start();
		run.RealTime = true;
		run.Run("type txtName Ann", "click " + mode, "type txtPassword abc", "click btnCreate", "wait 3", Enter, "wait 1");
		return run;
	}

	static string[] Join(string mode, string name) { return new[] { "type txtName " + name, "click " + mode, "type txtPassword abc", "click btnSearch", "wait 1", "click btnJoin", "wait 3", Enter, "wait 1" }; }

	static T Ctl<T>(string name) where T : dfControl { return (T)Commands.Control(name); }

	static string[] Names(string list) { return Ctl<dfControl>(list).Controls.Select(c => c.GetComponentInChildren<dfLabel>().Text.Split(' ')[0]).ToArray(); }

	static dfPanel Row(string list, string name) { return (dfPanel)Ctl<dfControl>(list).Controls.Single(c => c.GetComponentInChildren<dfLabel>().Text == name); }

	// The host's own record and panel; a joiner is recorded, let in to the deathmatch panel, and named to all.
	[Fact]
	public void JoinHandshakeRecordsTheJoinerOpensItsPanelAndTellsEveryone()
	{
		var run = Room("btnDeathmatch");
		Assert.Equal(new[] { "Ann" }, Names("spnlDeathMatch"));
		using var b = new Peer("b");
		b.Send(Join("btnDeathmatch", "Bob").Concat(new[] { "show" }).ToArray());
		Assert.True(b.WaitFor("lblPNameDM(Clone) [dfLabel, background yellow]: Bob", run), b.Output);
		run.Run("wait 0.2");
		Assert.Contains("pnlDeathMatch [dfPanel]", b.Output);
		Assert.Contains("lblPNameDM(Clone) [dfLabel]: Ann", b.Output);
		Assert.Equal(new[] { "Ann", "Bob" }, World.Find<PlayerDatabase>().GetAll().Select(p => p.playerName));
		Assert.Equal(new[] { "Ann", "Bob" }, Names("spnlDeathMatch"));
		Assert.Equal(Color.yellow, ((dfLabel)Ctl<dfControl>("spnlDeathMatch").Controls[0]).BackgroundColor);
		Assert.Equal("Bob joined the game!", Ctl<dfLabel>("lblWhoJoined").Text);
		Assert.Equal("Spleggers Left: 2", World.Find<GameManager>().lblSpleggersLeft.Text);
	}

	// The cooperative panel lists both, the own row yellow; the joiner's drag of its own row (the
	// second on its screen) and the host's drag and button set teams.
	[Fact]
	public void TeamsFollowButtonsAndOwnDragEverywhere()
	{
		var run = Room("btnCooperative");
		using var b = new Peer("b");
		b.Send(Join("btnCooperative", "Bob").Concat(new[] { "drag playerInTeam(Clone)#2 spnlBlueTeam", "wait 2", "show" }).ToArray());
		Assert.True(b.WaitFor("btnJoinGame [dfButton]", run), b.Output);
		Assert.Contains("playerInTeam(Clone) [dfPanel]\n  lblPName [dfLabel]: Ann\n  playerInTeam(Clone) [dfPanel, background yellow]\n  lblPName [dfLabel]: Bob", b.Output.Replace("\r", ""));
		run.Run("wait 0.5");
		Assert.Equal(new[] { "Bob" }, Names("spnlBlueTeam"));
		Assert.Equal(Color.yellow, Row("spnlNeutralTeam", "Ann").BackgroundColor);
		var red = Ctl<dfScrollPanel>("spnlRedTeam");
		Assert.False(dfInputManager.Drag(Row("spnlBlueTeam", "Bob"), red));
		Assert.True(dfInputManager.Drag(Row("spnlNeutralTeam", "Ann"), red));
		Assert.Equal(new[] { "Ann" }, Names("spnlRedTeam"));
		var db = World.Find<PlayerDatabase>().GetAll();
		Assert.Equal(new[] { 1, 2 }, db.Select(p => p.playerTeam));
		run.Run("click btnBlueTeam");
		Assert.Equal(new[] { "Ann", "Bob" }, Names("spnlBlueTeam").OrderBy(n => n));
		Assert.Equal(2, Constants.TEAM_PLAYER);
	}

	// No team warns; with one the player spawns at its team's point with its skin, camera and name,
	// and the score panel opens; a joiner whose name is in use becomes (n).
	[Fact]
	public void JoinGameWarnsWithoutTeamThenSpawnsNamedAtTheTeamsPoint()
	{
		var run = Room("btnCooperative");
		run.Run("click btnJoinGame");
		Assert.Equal("You need to choose Team!", Ctl<dfLabel>("lblWarningText").Text);
		Assert.True(Ctl<dfPanel>("pnlWarning").IsVisible && Ctl<dfPanel>("pnlTeam").IsVisible && Helpers.GetShooter() == null);
		PlayerPrefs.SetInt("AvatarSkin", 3);
		run.Run("click btnRedTeam", "click btnJoinGame");
		var me = Helpers.GetShooter();
		Assert.Equal("Ann", me.name);
		Assert.Contains(me.transform.position, World.Find<GameManager>().redSpawns.Cast<Transform>().Select(t => t.position));
		Assert.All(me.GetComponentsInChildren<SkinnedMeshRenderer>(), r => Assert.Equal("skin3", r.material.name));
		Assert.Same(me.transform.FindChild("Main Camera").camera, Helpers.GetMainCamera());
		Assert.True(Ctl<dfPanel>("pnlDeathMatch").IsVisible && Ctl<dfPanel>("pnlOptions").IsVisible && !Ctl<dfPanel>("pnlTeam").IsVisible);
		using var b = new Peer("b");
		b.Send(Join("btnCooperative", "Ann").Concat(new[] { "click btnBlueTeam", "click btnJoinGame", "wait 0.5", "show" }).ToArray());
		Assert.True(b.WaitFor("spnlScoreBlue", run), b.Output);
		run.Run("wait 0.5");
		string other = Object.FindObjectsOfType<HealthAndDamage>().Single(h => h.gameObject != me).name;
		Assert.Matches(@"^\(\d+\)$", other);
		Assert.Equal(new[] { "Ann", other }, World.Find<PlayerDatabase>().GetAll().Select(p => p.playerName));
	}

	// The panel by score, own row yellow; joining spawns locally and builds; score panel, restart,
	// game over with the winner, close, leave.
	[Fact]
	public void DeathmatchJoinScorePanelRestartGameOverAndLeave()
	{
		var run = World.Start();
		run.Run("type txtName Ann", "click btnSinglePlayer", "wait 3", Enter, "wait 1");
		Assert.Equal(Color.yellow, ((dfLabel)Ctl<dfControl>("spnlDeathMatch").Controls.Single()).BackgroundColor);
		run.Run("click bntJoinDMGame", "wait 0.5");
		Assert.Equal("Ann", Helpers.GetShooter().name);
		Assert.Equal(4, GameObject.FindGameObjectWithTag("Teren").GetComponentsInChildren<MeshFilter>().Length);
		var db = World.Find<PlayerDatabase>().GetAll();
		db.Add(new PlayerDataClass { playerName = "Zed", spleggerScoreInGame = 5, isAlive = true });
		run.Run("click btnScore", "wait 0.1");
		Assert.Equal(new[] { "Zed", "Ann" }, Names("spnlDeathMatch"));
		Assert.Equal(Color.yellow, ((dfLabel)Ctl<dfControl>("spnlDeathMatch").Controls[1]).BackgroundColor);
		run.Run("click btnResumeGame");
		Assert.True(Ctl<dfPanel>("pnlHud").IsVisible && !World.Find<GameManager>().pnlDeathMatch.activeSelf);
		run.Run("send manager RestartDMGame");
		Assert.True(db[1].spleggerScoreInGame == 0 && !Constants.IS_GAME_FINISHED && Ctl<dfPanel>("pnlHud").IsVisible);
		db[1].spleggerScoreInGame = 2;
		run.Run("send manager StopGameOverNetwork");
		Assert.True(Ctl<dfPanel>("pnlGameOver").IsVisible);
		Assert.Equal("Zed", Ctl<dfLabel>("lblWinnerSplegger").Text);
		run.Run("click btnCloseGameOver");
		Assert.True(Ctl<dfPanel>("pnlDeathMatch").IsVisible && !Ctl<dfPanel>("pnlGameOver").IsVisible);
		run.Run("click btnBack", "wait 0.5");
		Assert.True(Application.loadedLevel == 0 && !Network.isServer);
	}

	// A joiner who joins the round before the host has a player builds the level on the host too,
	// with the cube it placed, and the host throws nothing.
	[Fact]
	public void JoinerBuildsTheLevelOnTheHostBeforeTheHostHasAPlayer()
	{
		var run = Room("btnDeathmatch");
		using var b = new Peer("b");
		b.Send(Join("btnDeathmatch", "Bob").Concat(new[] { "click bntJoinDMGame", "wait 0.5", "send manager CreateBox 5 1 5 9 true", "ready" }).ToArray());
		Assert.True(b.WaitFor("unknown command: ready", run, 30), b.Output);
		run.Run("wait 0.5");
		Assert.DoesNotContain("Exception", World.Output.ToString());
		Assert.Null(Helpers.GetShooter());
		Assert.Equal(9, Helpers.GetCountryCubeId(5, 1, 5));
		Assert.Equal(4, GameObject.FindGameObjectWithTag("Teren").GetComponentsInChildren<MeshFilter>().Length);
	}

	// A late joiner builds the server's terrain (added, removed and replaced cells, 3 pieces of
	// at most 4050 characters, cut alike under a decimal comma; nothing of a cleared level) with its
	// timer; a level asked of the server then is the server's.
	[Fact]
	public void LateJoinerBuildsTheServersTerrainInPiecesWithTheTimer()
	{
		var run = World.Start();
		run.RealTime = true;
		System.Environment.SetEnvironmentVariable("LC_ALL", "de_DE.UTF-8");
		using var b = new Peer("b");
		System.Environment.SetEnvironmentVariable("LC_ALL", null);
		var host = Join("btnDeathmatch", "Ann").Take(3).Concat(new[] { "click btnCreate", "wait 3", Enter, "wait 1", "click bntJoinDMGame", "wait 0.5",
			"send manager CreateBox 7 2 7 3 true", "send manager ClearTerrain", "send manager CreateLevel 1" }).ToList();
		for (int i = 0; i < 240; i++) host.Add("send manager CreateBox " + i % 20 + " 1 " + i / 20 + " 7 true");
		host.AddRange(new[] { "send manager DeleteBox 2 0 2 true", "send manager DeleteBox 5 0 5 true", "send manager CreateBox 5 0 5 9 true", "send manager set_LevelTimer 42.2", "ready" });
		b.Send(host.ToArray());
		Assert.True(b.WaitFor("unknown command: ready", null, 30), b.Output);
		run.Run(Join("btnDeathmatch", "Bob"));
		Assert.Equal(new[] { 7, 7, 0, 0, 9, 5, 0 }, new[] { Helpers.GetCountryCubeId(0, 1, 0), Helpers.GetCountryCubeId(19, 1, 11), Helpers.GetCountryCubeId(0, 1, 12),
			Helpers.GetCountryCubeId(2, 0, 2), Helpers.GetCountryCubeId(5, 0, 5), Helpers.GetCountryCubeId(3, 0, 3), Helpers.GetCountryCubeId(7, 2, 7) });
		Assert.Equal(3, Regex.Matches(World.Output.ToString(), "vratio info").Count);
		Assert.Equal("Time: 42", World.Find<GameManager>().lblTimer.Text);
		Assert.Equal(4, GameObject.FindGameObjectWithTag("Teren").GetComponentsInChildren<MeshFilter>().Length);
		World.Find<SpleggGameManager>().ClearTerrain();
		World.Find<SpleggGameManager>().CreateLevel(3);
		run.Run("wait 0.5");
		Assert.Equal(1, Constants.level_Number);
	}

	// Other peers' changes keep each cell's latest id, 0 once removed; a cell changed before the
	// terrain existed is replayed by CreateLevelJoin.
	[Fact]
	public void ChangesFromPeersKeepTheLatestIdAndEarlyCellsAreReplayed()
	{
		var run = World.Start();
		run.Run("click btnSinglePlayer", "wait 3", Enter, "wait 1");
		var splegg = World.Find<SpleggGameManager>();
		Host.Call(splegg, "CreateBoxOverNet", 3, 1, 3, 7);
		Host.Call(splegg, "DeleteBoxOverNet", 3, 1, 3);
		Assert.Equal(0, splegg.changesTerein["003001003"]);
		Host.Call(splegg, "CreateBoxOverNet", 3, 1, 3, 9);
		Host.Call(splegg, "CreateBoxOverNet", 8, 1, 8, 4);
		Assert.Equal(9, splegg.changesTerein["003001003"]);
		Assert.Null(splegg.Creator);
		splegg.CreateLevelJoin();
		Assert.Equal(4, Helpers.GetCountryCubeId(8, 1, 8));
		Assert.Equal(5, Helpers.GetCountryCubeId(8, 0, 8));
	}
}
