/*
 * Each test starts a fresh world and, through Join, walks the single player menus into the arena.
 * It then acts on game objects directly or through the same text commands, and checks cubes,
 * positions, panels and animations. The helpers below read the shooter, the game manager and a
 * cell's cube id. Until advances the run in 0.1 s waits until a condition holds. Static Constants
 * fields are set and read across tests. The last test drives a second process through Peer in real
 * time.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Portals, blocks, eggs, movement, death and health, HUD flow: the single player
// path, then one test with a second instance for what crosses the network.
public class ArenaWorldTests
{
	/// <summary>
	/// Starts a new world and takes the same lobby path as the scene test, splash click and
	/// deathmatch join, before the caller's extra commands; the returned Commands keeps driving
	/// that same world.
	/// </summary>
	static Commands Join(params string[] more)
	{
		var run = World.Start();
		run.Run("click btnSinglePlayer", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame", "wait 0.5");
		run.Run(more);
		return run;
	}

	/// <summary>
	/// Looks the shooter up on every access, so each use sees the player object current at that
	/// moment.
	/// </summary>
	static GameObject Me { get { return Helpers.GetShooter(); } }
	static GameManager Gm { get { return World.Find<GameManager>(); } }
	/// <summary>
	/// Cube id at a whole-cell coordinate; the tests read 0 as an empty cell and 5 as the arena
	/// floor's cube.
	/// </summary>
	static int Cube(int x, int y, int z) { return Helpers.GetCountryCubeId(x, y, z); }
	/// <summary>
	/// Sets the shooter's transform with no movement code in between; tests that need the game to
	/// react follow it with a wait.
	/// </summary>
	static void Put(float x, float y, float z) { Me.transform.position = new Vector3(x, y, z); }

	/// <summary>
	/// Checks the condition before each of up to 100 waits of 0.1 s; the final call decides the
	/// result, so a condition met during the last wait still counts.
	/// </summary>
	static bool Until(Commands run, System.Func<bool> done)
	{
		for (int i = 0; i < 100 && !done(); i++) run.Run("wait 0.1");
		return done();
	}

	[Fact]
	public void EnteringAPortalBuildsItsLevelWithItsMusic()
	{
		var run = Join();
		// Clearing the terrain and turning shooting off first means the asserts can pass only if
		// entering the portal rebuilt the level and re-enabled shooting.
		World.Find<SpleggGameManager>().ClearTerrain();
		Constants.CAN_SHOOT = false;
		// Standing at the portal's position is enough; the following wait lets the game react.
		Me.transform.position = GameObject.Find("Vrata3").transform.position;
		run.Run("wait 0.1");
		Assert.Equal(3, Constants.level_Number);
		Assert.True(Constants.CAN_SHOOT);
		Assert.Equal(5, Cube(10, 0, 10));
		// Exactly one TerenChild object must exist after the rebuild.
		Assert.Single(Host.Objects, o => o.name == "TerenChild");
		Assert.Equal("SPLEGG_SPACE_muzika_master1", Helpers.GetMainCameraGO().GetComponent<CameraAudio>().backgroundAudioSource.clip.name);
	}

	[Fact]
	public void TapsPlaceThePickedColourOnTheNextCellAndDeleteModeRemovesItButNotTheFloor()
	{
		var run = Join("click btnBlocks");
		var colours = Gm.sPnlCubeColors.Controls;
		// The colour panel holds 50 colour buttons.
		Assert.Equal(50, colours.Count);
		// Picking the clone marked #7 shows sprite 7 on the block sprite and closes the colour
		// panel; later taps place cube id 7.
		run.Run("click btnCubeColor(Clone)#7", "show");
		Assert.Contains("sprBlock [dfSprite, sprite 7]", World.Output.ToString());
		Assert.False(Gm.sPnlCubeColors.IsVisible);
		// The camera 1.4 above the feet looks along +z; the tap below the centre meets the floor's
		// top near z 9.5. After a pick (or delete mode) the first tap only arms the next one.
		Put(9, 1.2f, 3.5f);
		run.Run("tap 700 100", "tap 700 100");
		// The second tap placed colour 7 one cell above the floor, at (9, 1, 9).
		Assert.Equal(7, Cube(9, 1, 9));
		// Delete mode also needs an arming tap; the second tap removes the placed cube, leaving 0.
		run.Run("click btnKramp", "tap 700 100", "tap 700 100");
		Assert.Equal(0, Cube(9, 1, 9));
		// A further tap at the same point now reaches the floor cell, which delete mode leaves at
		// id 5.
		run.Run("tap 700 100");
		Assert.Equal(5, Cube(9, 0, 9));
		// The build button does the same at the last tap's point.
		run.Run("click btnKramp", "click btnBuild");
		// The build button places colour 7 again at the cell the last tap reached.
		Assert.Equal(7, Cube(9, 1, 9));
	}

	[Fact]
	public void ATapOffTheFloorPlacesNothing()
	{
		var run = Join("click btnBlocks", "click btnCubeColor(Clone)", "tap 640 700", "tap 640 700");
		// The same collection is checked again after the second tap, from the floor's corner.
		var changes = World.Find<SpleggGameManager>().changesTerein;
		Assert.Empty(changes);
		// The floor's corner seen from outside: both faces the ray meets lead off the floor.
		Put(-6, 1.2f, 6.5f);
		// The camera is turned straight at the corner, so the centre tap's ray meets the floor's
		// outer faces.
		Helpers.GetMainCamera().transform.LookAt(new Vector3(0, 0.5f, 0.5f));
		run.Run("tap 640 360");
		Assert.Empty(changes);
	}

	[Fact]
	public void AnEggFromThePoolBreaksTheFirstCubeWithItsEffectAndAFarOneDropsAndVanishes()
	{
		var run = Join();
		var pool = World.Find<BombPool>();
		var hand = new GameObject("hand").transform;
		// The position lies over cell (10, 0, 10), and a 90 degree turn about x points the hand's
		// forward straight down, so the egg falls onto that cell.
		hand.position = new Vector3(10.5f, 5, 10.5f);
		hand.rotation = Quaternion.Euler(90, 0, 0);
		var egg = pool.GetBomb(hand);
		Assert.Equal(hand.position, egg.transform.position);
		egg.SetActive(true);
		// Each egg in these tests is activated before SetCountry(true), and only then does it
		// move.
		egg.GetComponent<WeaponBehaviour>().SetCountry(true);
		run.Run("wait 0.3");
		Assert.Equal(0, Cube(10, 0, 10));
		// Only the first cube hit breaks; the neighbouring cell keeps its floor id 5.
		Assert.Equal(5, Cube(10, 0, 11));
		Assert.False(egg.activeSelf);
		// Exactly one active spiral effect plays at the impact, and it is switched off again
		// within a second.
		var sparks = Host.Objects.Where(o => o.name == "spiral" && o.activeInHierarchy).ToList();
		Assert.Single(sparks);
		Assert.True(sparks[0].particleSystem.isPlaying);
		run.Run("wait 1");
		Assert.False(sparks[0].activeSelf);

		hand.position = new Vector3(10.5f, 8, 2);
		hand.rotation = Quaternion.identity;
		// Once inactive, the same egg comes back from the pool; with the identity rotation it
		// starts at height 8 and z 2, facing +z.
		Assert.Same(egg, pool.GetBomb(hand));
		egg.SetActive(true);
		egg.GetComponent<WeaponBehaviour>().SetCountry(true);
		run.Run("wait 0.15");
		// After 0.15 s the height still holds at 8 to three decimals, and only afterwards does it
		// drop.
		Assert.Equal(8, egg.transform.position.y, 3);
		run.Run("wait 0.15");
		Assert.True(egg.transform.position.y < 8);
		run.Run("wait 2");
		Assert.False(egg.activeSelf);
		// The far egg ends beyond z 50 and has deactivated itself by then.
		Assert.True(egg.transform.position.z > 50);

		var cam = new GameObject("cam");
		pool.SetCamOnAllEnemies(cam);
		// SetCamOnAllEnemies hands the camera to the EggRotaation on the first child of every
		// eggOthers object.
		Assert.All(Host.Objects.Where(o => o.name == "eggOthers"), o => Assert.Same(cam, o.transform.GetChild(0).GetComponent<EggRotaation>().playerCam));
	}

	[Fact]
	public void AnEggBeyondThePoolBreaksACubeToo()
	{
		var run = Join();
		var hand = new GameObject("hand").transform;
		hand.position = new Vector3(10.5f, 5, 10.5f);
		hand.rotation = Quaternion.Euler(90, 0, 0);
		GameObject egg = null;
		// Each of the 21 eggs is activated as it is taken, so none is free for reuse; only the
		// last one is launched and must still break the cell.
		for (int i = 0; i < 21; i++) (egg = World.Find<BombPool>().GetBomb(hand)).SetActive(true);
		egg.GetComponent<WeaponBehaviour>().SetCountry(true);
		run.Run("wait 0.3");
		Assert.Equal(0, Cube(10, 0, 10));
	}

	[Fact]
	public void TheJoystickWalksStepsUpOneCubeFallsOffStopsAtAWallAndJumpsUnderFreeCells()
	{
		var run = Join();
		var splegg = World.Find<SpleggGameManager>();
		// A one-cube step at z 5 and a two-cube wall at z 8, all at x 5, in colour 7.
		splegg.CreateBox(5, 1, 5, 7, true);
		splegg.CreateBox(5, 1, 8, 7, true);
		splegg.CreateBox(5, 2, 8, 7, true);
		Put(5.5f, 1.2f, 3.5f);
		var clips = Me.GetComponent<AnimationController>().avatarFPS.animation;
		run.Run("wait 0.1");
		Assert.True(clips.IsPlaying("StaticGun"));
		run.Run("joystick 0 1", "wait 0.2");
		// Walking along +z from z 3.5 switches the animation to RunGun and climbs the step, one
		// cube up, to a y between 2.1 and 2.3.
		Assert.True(clips.IsPlaying("RunGun"));
		Assert.InRange(Me.transform.position.y, 2.1f, 2.3f);
		run.Run("wait 1", "joystick 0 0", "wait 0.1");
		// Past the step the player drops back to floor height and is stopped short of the wall at
		// z 8.
		Assert.InRange(Me.transform.position.z, 6.5f, 7.2f);
		Assert.InRange(Me.transform.position.y, 1, 1.25f);
		run.Run("click btnJump", "wait 0.2");
		// A jump lifts the player above 1.6 within 0.2 s, and a second later it is back on the
		// floor.
		Assert.True(Me.transform.position.y > 1.6f);
		run.Run("wait 1");
		Assert.InRange(Me.transform.position.y, 1, 1.25f);
		// A cube at y 4 over the current cell leaves no free space above, so the jump is refused
		// and the height stays at floor level.
		splegg.CreateBox(5, 4, (int)Me.transform.position.z, 7, true);
		run.Run("click btnJump", "wait 0.2");
		Assert.InRange(Me.transform.position.y, 1, 1.25f);
	}

	[Fact]
	public void TheFreeCameraAndTheDeadSpectatorMoveWithinTheirBounds()
	{
		var run = Join();
		// Prefabs registered under Test paths are what Resources.Load returns; the dead body has
		// gravity off and a DeadCamera child carrying the Hands animation and the
		// DeadPlayerControl.
		Host.RegisterPrefab("Test/Free", () => Kit.Add<FreePlayerControl>("Free").gameObject);
		Host.RegisterPrefab("Test/Dead", () =>
		{
			var body = Kit.Obj("Dead");
			body.AddComponent<Rigidbody>().useGravity = false;
			var eye = Kit.Obj("DeadCamera", body.transform);
			Kit.Add<Animation>("Hands", eye.transform);
			eye.AddComponent<DeadPlayerControl>();
			return body;
		});
		var free = (GameObject)Object.Instantiate(Resources.Load("Test/Free"));
		free.transform.position = new Vector3(40, 5, 5);
		var dead = (GameObject)Object.Instantiate(Resources.Load("Test/Dead"));
		dead.transform.position = new Vector3(118, 5, 0);
		var hands = dead.GetComponentInChildren<Animation>();
		Put(5.5f, 1.2f, 3.5f);
		// The left joystick pushes along +x, and the hands play move while the spectator moves.
		run.Run("joystick 1 0", "wait 0.2");
		Assert.True(hands.IsPlaying("move"));
		run.Run("wait 1");
		// Both positions are checked while the stick is still held, and the hands animation has
		// already stopped.
		Assert.InRange(free.transform.position.x, 41, 41.2f);
		Assert.InRange(dead.transform.position.x, 118.5f, 119.5f);
		Assert.False(hands.isPlaying);
		run.Run("joystick 0 0", "joystick 1 0 RightJoystick", "wait 1", "joystick 0 0 RightJoystick");
		// The right joystick held for a second turns the spectator to a yaw of 90.
		Assert.Equal(90, dead.transform.eulerAngles.y, 0);

		var anim = Me.GetComponent<AnimationController>();
		anim.FreeCamera();
		Assert.True(anim.isFree);
		// The second call leaves free mode and puts the player back at y 1.8.
		anim.FreeCamera();
		Assert.Equal(1.8f, Me.transform.position.y);
	}

	[Fact]
	public void FallingBelowMinus30OpensTheDeadPanelAndTheDeathZoneTakesThePlayerAway()
	{
		var run = Join();
		Put(-5, 1.2f, 5);
		// Standing off the floor at x -5, the player falls; after 2.5 s the dead panel has
		// replaced the HUD, the player is parked above y 900, and its own name is recorded as the
		// attacker.
		run.Run("wait 2.5");
		Assert.True(Gm.pnlDeadManChoice.IsVisible);
		Assert.False(Gm.pnlHud.IsVisible);
		Assert.True(Me.transform.position.y > 900);
		Assert.Equal(Me.name, Me.GetComponent<HealthAndDamage>().myAttacker);
		var hole = Kit.Obj("hole", GameObject.Find("DeathZone").transform.position, null, "Hole");
		hole.AddComponent<Collider>();
		run.Run("wait 0.1");
		// A collider object placed at the DeathZone is deactivated within 0.1 s.
		Assert.False(hole.activeSelf);
		run.Run("click btnRespawn", "wait 0.5");
		Assert.False(Gm.pnlDeadManChoice.IsVisible);
		Assert.True(Gm.pnlHud.IsVisible);
		// Respawn closes the dead panel, restores the HUD and puts the player back near floor
		// height.
		Assert.InRange(Me.transform.position.y, 1.1f, 2.3f);
	}

	[Fact]
	public void DontJumpZonesAndTheRotatingPortalActOnTheOwnPlayer()
	{
		var run = Join();
		var motor = Me.GetComponent<CharacterMotorCS>();
		Put(0.5f, 1.2f, 0.5f);
		run.Run("wait 0.1");
		// The cell at (0.5, 0.5) disables jumping, and the cell at (5.5, 5.5) enables it again.
		Assert.False(motor.jumping.enabled);
		Put(5.5f, 1.2f, 5.5f);
		run.Run("wait 0.1");
		Assert.True(motor.jumping.enabled);
		var seen = new HashSet<float>();
		for (int i = 0; i < 20; i++)
		{
			Put(19.5f, 1.2f, 0.5f);
			run.Run("wait 0.1");
			seen.Add(Me.transform.position.x);
		}
		// Stepping onto (19.5, 0.5) twenty times sends the player to x 5 or x 15 and nowhere else,
		// and both destinations occur.
		Assert.Equal(new[] { 5f, 15f }, seen.OrderBy(x => x));
	}

	[Fact]
	public void HealthIsClampedAndShownOnTheHudAndProgressBarsAreHandedOutUntilNoneIsLeft()
	{
		Join();
		var health = Me.GetComponent<HealthAndDamage>();
		health.Health = -20;
		// Negative health shows as 0 on the manager, and 130 is clamped to 100 on both.
		Assert.Equal(0, Gm.Health);
		health.Health = 130;
		Assert.Equal(100, health.Health);
		Assert.Equal(100, Gm.Health);
		var stat = World.Find<StatDisplay>();
		var first = Gm.EnableProgresBar(Me);
		Assert.Equal("barPlayer1", first.name);
		// The first bar follows the shooter and becomes the health component's ProgressBar.
		Assert.Same(Me, first.GetComponent<FollowObject>().attach);
		Assert.Same(first.GetComponent<dfProgressBar>(), health.ProgressBar);
		Assert.Equal("barPlayer2", stat.EnableProgresBar(Me).name);
		for (int i = 0; i < 3; i++) stat.EnableProgresBar(Me);
		// GameManager and StatDisplay draw from one sequence: after five bars in all, both return
		// null.
		Assert.Null(Gm.EnableProgresBar(Me));
		Assert.Null(stat.EnableProgresBar(Me));
	}

	[Fact]
	public void TheHealthBarShowsOneStripLowerAtEachHitDownToTheLast()
	{
		Join();
		var bar = Me.GetComponentInChildren<HealthBarTexture>();
		var mesh = bar.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new Vector2(2 / 256f, 113 / 256f), mesh.uv[0]);
		// Initially the strip spans 113 to 124 of 256 rows and 2 to 251 of 256 columns.
		Assert.Equal(new Vector2(251 / 256f, 124 / 256f), mesh.uv[3]);
		bar.checkHitP();
		// One hit moves uv[0].y from 113/256 to 126/256, 13 rows down to the next strip.
		Assert.Equal(126 / 256f, mesh.uv[0].y, 5);
		for (int i = 0; i < 20; i++) bar.checkHitP();
		Assert.Equal(-1, bar.index);
		// Twenty more hits leave the index at -1, with uv[0].y at 1.0.
		Assert.Equal(256 / 256f, mesh.uv[0].y, 5);
		bar.ResetHealth();
		Assert.Equal(10, bar.index);
		// A reset sets the index to 10 and hides the bar's renderer.
		Assert.False(bar.renderer.enabled);
	}

	[Fact]
	public void AHitComesFromOneOfEightDirectionsAndShowsOnlyItsOwnMark()
	{
		Join();
		var me = new GameObject("me").transform;
		var him = new GameObject("him").transform;
		// Turning me in 45 degree steps from 10 degrees gives sides counting up from 4 and
		// wrapping from 7 to 0; i = 8, at 370 degrees, is the same as 10 degrees and repeats side
		// 4.
		int[] want = { 4, 5, 6, 7, 0, 1, 2, 3, 4 };
		for (int i = 0; i < want.Length; i++)
		{
			me.eulerAngles = new Vector3(0, 10 + 45 * i, 0);
			Assert.Equal(want[i], Gm.GetHited(me, him));
		}
		var marks = Enumerable.Range(0, 8).Select(i =>
		{
			var m = new GameObject("hit" + i).AddComponent<ShowHit>();
			m.side = i;
			m.gameObject.AddComponent<dfTweenFloat>();
			return m;
		}).ToList();
		me.eulerAngles = new Vector3(0, 100, 0);
		// At 100 degrees (i = 2 above) the side is 6, so of the eight marks only the one with side
		// 6 starts its tween.
		foreach (var m in marks) m.onShowHit(Gm.GetHited(me, him));
		Assert.Equal(new[] { 6 }, marks.Where(m => m.GetComponent<dfTweenFloat>().IsPlaying).Select(m => m.side));
	}

	[Fact]
	public void NotificationsJoinsAndLeavesShowAndHide()
	{
		var run = Join();
		Gm.Notification("You need to choose Team!");
		Assert.Equal("Warning", Gm.lblWarningTitle.Text);
		// The team warning gets a Warning title without the gift sprite; the coins text below gets
		// Congratulations, the gift sprite and the tween.
		Assert.False(Gm.giftSprite.IsVisible);
		Gm.Notification("You got 40 coins");
		Assert.Equal("Congratulations", Gm.lblWarningTitle.Text);
		Assert.True(Gm.giftSprite.IsVisible && Gm.tweenWarning.IsPlaying);
		run.Run("click btnWarningOk");
		Assert.False(Gm.pnlWarning.IsVisible);
		Gm.GlobalNotification("Restart soon");
		Assert.Equal("Restart soon", Gm.lblGNotificationText.Text);
		Assert.True(Gm.pnlGlobalNotification.IsVisible && Gm.tweenGNotification.IsPlaying);
		run.Run("click btnGNotificationOk");
		Assert.False(Gm.pnlGlobalNotification.IsVisible);
		Gm.SomebodyJoinedGame("Ana");
		Assert.Equal("Ana joined the game!", Gm.lblWhoJoined.Text);
		Assert.Equal(Color.green, Gm.lblWhoJoined.Color);
		Gm.ShowWhoDisconnected(Network.player);
		Assert.Equal("Player left the game! Reset in 5 sec!", Gm.lblWhoJoined.Text);
		Assert.Equal(Color.red, Gm.lblWhoJoined.Color);
		// A disconnect turns the label red and shows a 5 second timer.
		Assert.Equal("Time: 5", Gm.lblTimer.Text);
	}

	[Fact]
	public void TheHudOpensOptionsAndShopSwitchesRolesAndGoesBackToTheArena()
	{
		var run = Join("click btnMenu");
		Assert.True(Gm.pnlMenuOptions.IsVisible);
		// The menu replaces the HUD; the shop opens on top of the HUD.
		Assert.False(Gm.pnlHud.IsVisible);
		run.Run("click btnCloseOptions", "click btnShop", "wait 1");
		Assert.True(Gm.pnlHud.IsVisible && Gm.pnlShop.IsVisible);
		run.Run("click btnCloseShop");
		Assert.False(Gm.pnlShop.IsVisible);
		Gm.IsAnimator = false;
		// Leaving the animator role shows the audience panel and hides the animator's.
		Assert.True(Gm.pnlForAudience.IsVisible && !Gm.pnlForAnimator.IsVisible);
		Gm.IsAnimator = true;
		Gm.LevelTimer = 42;
		// BackToArena sets level 0, shows the timer reset to 10 despite LevelTimer 42, starts it,
		// and removes TerenChild.
		Gm.BackToArena();
		run.Run("wait 0.1");
		Assert.Equal(0, Constants.level_Number);
		Assert.Equal("Time: 10", Gm.lblTimer.Text);
		Assert.True(Gm.timerRunning && Gm.lblTimer.IsVisible);
		Assert.DoesNotContain(Host.Objects, o => o.name == "TerenChild");
		Gm.StopGameOnEnter();
		Assert.True(Gm.pnlDeathMatch.GetComponent<dfPanel>().IsVisible);
		Assert.False(Gm.bntJoinDMGame.IsVisible || Gm.bntRestartDMGame.IsVisible);
		// StopGameOnEnter shows the deathmatch panel with both join and restart hidden, plus the
		// finished message.
		Assert.Equal("The game is finished, please wait for restart", Gm.lblWinnerSplegger.Text);
	}

	[Fact]
	public void NightFallsAfterAMinuteInBrightnessStepsAndDayComesBackAMinuteLater()
	{
		var run = World.Start();
		// This test stops after the splash and never joins the deathmatch game.
		run.Run("click btnSinglePlayer", "wait 3", "click Splash", "wait 1");
		var light = Gm.decal8Materials[0];
		var spin = World.Find<SpinAround>();
		// Dusk steps 0.2 every 10 s, so night (at 130 s) comes after dawn began (120 s); day at 155 s.
		float start = Time.time;
		while (light.GetFloat("_Brightness") == 2) Host.Step();
		Assert.InRange(Time.time - start, 55, 61);
		Assert.Equal(1.8f, light.GetFloat("_Brightness"), 3);
		run.Run("wait 10.5");
		// 10.5 s later one more step of 0.2 gives 1.6.
		Assert.Equal(1.6f, light.GetFloat("_Brightness"), 3);
		run.Run("wait 60");
		Assert.True(Gm.noc.activeSelf && !Gm.dan.activeSelf);
		Assert.Equal("mesec", Gm.mesec.renderer.material.name);
		// 60 s on, noc is active and dan is not, mesec uses the mesec material, and SpinAround
		// turns backward.
		Assert.False(spin.rotateForward);
		run.Run("wait 25");
		// 25 s later the brightness is back to 2 and each of these is reversed.
		Assert.Equal(2, light.GetFloat("_Brightness"), 3);
		Assert.True(Gm.dan.activeSelf && !Gm.noc.activeSelf);
		Assert.Equal("sunce", Gm.mesec.renderer.material.name);
		Assert.True(spin.rotateForward);
	}

	// With a second instance hosting: this client's level comes from the host; cubes, an egg and moves
	// cross both ways; the host's copy here runs and idles, hides in the death zone and shows health.
	[Fact]
	public void TheLevelCubesEggsAndMovesReachTheOtherInstance()
	{
		var run = World.Start();
		run.RealTime = true;
		using var b = new Peer("b");
		b.Send("type txtName Bob", "click btnDeathmatch", "type txtPassword abc", "click btnCreate", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame", "wait 0.5", "show");
		// Real time lets messages pass between the processes; b hosts Bob's room under password
		// abc, and the test waits until b's show lists btnBuild.
		Assert.True(b.WaitFor("btnBuild", run), b.Output);
		run.Run("type txtName Ann", "click btnDeathmatch", "type txtPassword abc", "click btnSearch", "wait 1", "click btnJoin", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame");
		// Ann joins with the same password; the host's level has arrived once cell (12, 0, 12)
		// reads 5, and it is level 1.
		Assert.True(Until(run, () => Cube(12, 0, 12) == 5));
		Assert.Equal(1, Constants.level_Number);
		b.Send("send manager CreateBox 5 1 5 7 true");
		// A CreateBox run on the host shows up here as cube 7 at (5, 1, 5).
		Assert.True(Until(run, () => Cube(5, 1, 5) == 7));

		var hand = new GameObject("hand").transform;
		hand.position = new Vector3(12.5f, 5, 12.5f);
		hand.rotation = Quaternion.Euler(90, 0, 0);
		// b prints its scene after 0.4 s, while this egg is active but not yet launched.
		b.Send("wait 0.4", "scene");
		var egg = World.Find<BombPool>().GetBomb(hand);
		egg.SetActive(true);
		// The large egg there flies at once; this one after it broke the cube there.
		run.Run("wait 0.5");
		egg.GetComponent<WeaponBehaviour>().SetCountry(true);
		Assert.True(Until(run, () => Cube(12, 0, 12) == 0));
		// The egg breaks (12, 0, 12) here, and the host's scene then lists a spiral at x 12.5.
		Assert.True(b.WaitFor("  spiral (12.5, ", run), b.Output);
		int n = GameObject.FindGameObjectWithTag("Teren").GetComponentsInChildren<MeshFilter>().Max(m => m.sharedMesh.vertices.Length);
		b.Send("wait 0.5", "scene");
		// n is the largest terrain mesh vertex count here, and the host must list a mesh with the
		// same count.
		Assert.True(b.WaitFor("mesh " + n + " vertices", run), b.Output);

		Put(5.5f, 1.2f, 2.5f);
		run.Run("joystick 0 1", "wait 0.3", "joystick 0 0", "wait 0.2");
		b.Send("scene");
		// Ann's copy on the host reports exactly the position Ann ended at here.
		Assert.True(b.WaitFor("  Ann " + Me.transform.position, run), b.Output);

		var bob = GameObject.Find("Bob");
		var clips = bob.GetComponent<AnimationController>().avatar.animation;
		b.Send("joystick 0 1", "wait 0.5", "joystick 0 0");
		Assert.True(Until(run, () => clips.IsPlaying("Gun")));
		// Bob's copy here plays Gun while Bob runs on the host, then IdleGun once he stops.
		Assert.True(Until(run, () => clips.IsPlaying("IdleGun")));

		var health = bob.GetComponent<HealthAndDamage>();
		var bar = World.Find<GameManager>().EnableProgresBar(bob).GetComponent<dfProgressBar>();
		health.Health = 130;
		health.Health = 30;
		// Health 130 and then 30 leave the bar handed out here at 30.
		Assert.Equal(30, bar.Value);
		var skin = bob.GetComponentInChildren<SkinnedMeshRenderer>();
		// Placed again until hidden: a late move of Bob's, sent before the other instance stopped, may
		// still arrive and take the copy out of the zone.
		var zone = GameObject.Find("DeathZone").transform.position;
		Assert.True(Until(run, () => { bob.transform.position = zone; return !skin.enabled; }));
		var anim = bob.GetComponent<AnimationController>();
		anim.unhideAvatar += () => { };
		anim.UnhideAvatar();
		// An empty handler is added to unhideAvatar before the call, and UnhideAvatar enables the
		// skin again.
		Assert.True(skin.enabled);
	}
}
