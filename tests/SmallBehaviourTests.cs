/*
 * Checks the helpers and small behaviours one at a time. Each test starts the world and builds
 * objects with Kit the way their prefabs or callers hold them, then moves time with Host.Step or
 * Host.Run. Keys pack three coordinates as three-digit fields, as in 001002030 for 1, 2, 30.
 * Country ids and cube ids are looked up from such keys and positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The small behaviours and helpers, built as their prefabs or callers hold them.
public class SmallBehaviourTests
{
	[Fact]
	public void HelpersKeysAndCountries()
	{
		World.Start();
		Assert.Equal("001002030", Helpers.KeyCountry(1, 2, 30));
		Assert.Equal(new[] { 1, 2, 30 }, Helpers.KeyToInts("001002030"));
		// 015000016 maps to country 001 and 030016046 to 213; the position 45, 30, 15 maps to 230.
		Assert.Equal("001", Helpers.GetCountryID("015000016"));
		Assert.Equal("213", Helpers.GetCountryID("030016046"));
		Assert.Equal("230", Helpers.GetCountryIDFromPos(45, 30, 15));
		// At least one of 20 draws must lie strictly between the bounds.
		Assert.Contains(Enumerable.Range(0, 20).Select(i => Helpers.RandomNumber(0f, 1f)), r => r > 0 && r < 1);
	}

	[Fact]
	public void HelpersBombCountsAreSavedPerBomb()
	{
		World.Start();
		// With nothing saved the frag count reads 3000. SetBomb saves each bomb on its own, the
		// frag under FragGrenade without the underscore.
		Assert.Equal(3000, Helpers.GetFragGrenade());
		Helpers.SetBomb("Frag_Grenade", 7);
		Helpers.SetBomb("SmokeGrenade", 2);
		Helpers.SetBomb("Flashbang", 4);
		Assert.Equal(new[] { 7, 2, 4 }, new[] { Helpers.GetFragGrenade(), Helpers.GetSmokeGrenade(), Helpers.GetFlashbang() });
		Assert.Equal(7, PlayerPrefs.GetInt("FragGrenade"));
	}

	[Fact]
	public void HelpersAndCountriesKeepCubesPerCountry()
	{
		World.Start();
		// CreateCube returns the country that took the cube. It returns null when the cell is
		// already taken. A cube at 17, 1, 0 goes into the same country. DeleteCube returns that
		// country and leaves the cell reading 0. It returns null where no country holds the cell.
		var made = Helpers.CreateCube(16, 0, 0, 5);
		Assert.Equal(5, made.GetCubeID(16, 0, 0));
		Assert.Equal(5, Helpers.GetCountryCubeId(16, 0, 0));
		Assert.Null(Helpers.CreateCube(16, 0, 0, 7));
		Assert.Same(made, Helpers.CreateCube(17, 1, 0, 7));
		Assert.Same(made, Helpers.DeleteCube(16, 0, 0));
		Assert.Equal(0, Helpers.GetCountryCubeId(16, 0, 0));
		Assert.Null(Helpers.DeleteCube(40, 0, 40));
		made.DestroyCube(17, 1, 0);
		Assert.False(made.data.ContainsKey("017001000"));
		Assert.Equal(new[] { true, true, false, false }, new[] { Helpers.CanCreateSide(5, 0), Helpers.CanCreateSide(5, 51), Helpers.CanCreateSide(51, 51), Helpers.CanCreateSide(5, 6) });
	}

	[Fact]
	public void LongiLatiCutsTowardZeroAndPlayerDataCopiesAreSeparate()
	{
		World.Start();
		var a = new LongiLati(1.9f, -0.5f, 2.2f);
		var b = new LongiLati(new Vector3(-1.7f, 3f, 40.99f));
		// Parts are cut toward zero: 1.9 gives 1, -0.5 gives 0, -1.7 gives -1 and 40.99 gives 40.
		Assert.Equal(new[] { 1, 0, 2, -1, 3, 40 }, new[] { a.x, a.y, a.z, b.x, b.y, b.z });
		// Near zero, as a turned vector's sides come out, the parts are still cut to 0.
		var tiny = new LongiLati(new Vector3(-4.371139E-08f, 1f, 2f));
		var tinyF = new LongiLati(1E-05f, 1f, 2f);
		Assert.Equal(new[] { 0, 0 }, new[] { tiny.x, tinyF.x });

		var p = new PlayerDataClass { networkPlayer = 2, playerName = "Ana", playerKills = 3, playerDead = 1, skinID = 4, isAlive = false, spleggerScore = 9, killedBeforeMe = 1, spleggerScoreInGame = 6 };
		// Copy carries every field, and a change to the copy leaves the original's kills at 3.
		var copy = p.Copy();
		Assert.Equal(new object[] { 2, "Ana", 3, 1, 4, false, 9, 1, 6 }, new object[] { copy.networkPlayer, copy.playerName, copy.playerKills, copy.playerDead, copy.skinID, copy.isAlive, copy.spleggerScore, copy.killedBeforeMe, copy.spleggerScoreInGame });
		copy.playerKills = 8;
		Assert.Equal(3, p.playerKills);
	}

	[Fact]
	public void BackgroundTurnsAndSpinnersOrbitOneDegreeASecond()
	{
		World.Start();
		var bg = Kit.Add<RotateAround>("background");
		var sky = Kit.Obj("sky");
		var sun = Kit.Add<SpinAround>("sun", sky.transform);
		var moon = Kit.Add<SpinAround>("moon", sky.transform);
		sun.transform.position = moon.transform.position = new Vector3(10, 0, 0);
		moon.rotateForward = false;
		// After one second the background has turned 1 degree. The sun and moon, 10 units out,
		// have each moved 1 degree in opposite directions: 10 × sin 1° ≈ 0.17 up and down.
		Host.Run(1);
		Assert.Equal(1, bg.transform.localEulerAngles.y, 0.1);
		Assert.Equal(0.17, sun.transform.position.y, 0.02);
		Assert.Equal(-0.17, moon.transform.position.y, 0.02);
	}

	[Fact]
	public void EggFacesTheMainCameraOrTheOneItIsGiven()
	{
		World.Start();
		Helpers.SetMainCameraGO(Kit.Obj("cam", new Vector3(0, 0, 10)));
		var egg = Kit.Add<EggRotaation>("egg");
		Host.Step();
		// The egg faces the main camera at 0, 0, 10 along +z, then the given camera at -10, 0, 0
		// along -x.
		Assert.Equal(1, egg.transform.forward.z, 0.01);
		egg.SetCamera(Kit.Obj("enemyCam", new Vector3(-10, 0, 0)));
		Host.Step();
		Assert.Equal(-1, egg.transform.forward.x, 0.01);
	}

	[Fact]
	public void MuzzleFlashStartsHiddenThenFlickersAndBulletHoleHidesAfterThreeSeconds()
	{
		World.Start();
		var flash = Kit.Add<MuzzleFlashAnimate>("flash");
		var hole = Kit.Add<BulletHole>("hole");
		Host.Step();
		// The flash hides itself on its first step. Once shown, each step scales it to between
		// 10.5 and 31.5 and turns it by between 0 and 90 degrees.
		Assert.False(flash.gameObject.activeSelf);
		flash.gameObject.SetActive(true);
		Host.Step();
		Assert.InRange(flash.transform.localScale.x, 10.5f, 31.5f);
		Assert.InRange(flash.transform.localEulerAngles.z, 0f, 90f);
		Host.Run(2.8f);
		// The hole is still shown at 2.8 s and hidden by 3.0 s. Shown again, it hides again within
		// 3.1 s.
		Assert.True(hole.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(hole.gameObject.activeSelf);
		hole.gameObject.SetActive(true);
		Host.Run(3.1f);
		Assert.False(hole.gameObject.activeSelf);
	}

	[Fact]
	public void TextureCyclerWrapsBothWays()
	{
		World.Start();
		var cycler = Kit.Add<brisiMalaGlupaSkripta>("terrainTextures");
		cycler.nizTextura = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		cycler.terenMat = (Material)Resources.Load("Teren", typeof(Material));
		// From the first texture, Left wraps to the last, index 2. Right then wraps from 2 to 0,
		// and Right again goes on to 1.
		cycler.LeftTexture();
		Assert.Same(cycler.nizTextura[2], cycler.terenMat.mainTexture);
		cycler.RightTexture();
		Assert.Same(cycler.nizTextura[0], cycler.terenMat.mainTexture);
		cycler.RightTexture();
		Assert.Same(cycler.nizTextura[1], cycler.terenMat.mainTexture);
	}

	[Fact]
	public void DragCursorShowsTheDraggedNameAtThePointer()
	{
		World.Start();
		var gui = Kit.Add<dfGUIManager>("GUI");
		var cursor = Kit.Ctl<dfLabel>("lblDragCursor", gui);
		cursor.gameObject.AddComponent<Drag_Cursor>();
		cursor.Size = new Vector2(100, 20);
		var name = Kit.Ctl<dfLabel>("lblPlayer", gui).gameObject.AddComponent<Drag_PlayerLabel>();
		name._label = name.GetComponent<dfLabel>();
		name.SetPlayerName(null, "Ana", 0);
		Host.Step();
		Assert.False(cursor.IsVisible);
		Drag_Cursor.Show(name, new Vector2(300, 200));
		Assert.Equal("Ana", cursor.Text);
		// With a 100-wide label, x is the pointer's x less 50: 300 gives 250 and 400 gives 350. y
		// moves against the pointer: 200 gives 510 and 100 gives 610. Each step follows the mouse
		// while the cursor is shown.
		Assert.Equal(new Vector2(250, 510), cursor.RelativePosition);
		Input.SetMousePosition(new Vector3(400, 100, 0));
		Host.Step();
		Assert.Equal(new Vector2(350, 610), cursor.RelativePosition);
		Drag_Cursor.Hide();
		Assert.False(cursor.IsVisible);
	}

	[Fact]
	public void AnimationHelperFindsThePlayersController()
	{
		World.Start().Run("click btnSinglePlayer", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame");
		var player = Helpers.GetShooter();
		var helper = Kit.Add<AnimationHelper>("Weapon", player.transform.Find("Main Camera/AvatarFPS"));
		Host.Step();
		// animController is private, so it is read by reflection to check that the helper found
		// the player's AnimationController above it.
		Assert.Same(player.GetComponent<AnimationController>(), typeof(AnimationHelper).GetField("animController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(helper));
	}
}
