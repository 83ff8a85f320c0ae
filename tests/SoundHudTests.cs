using UnityEngine;
using Xunit;

// In-game sound, weapon sound, the options' music slider and window, the HUD chat.
public class SoundHudTests
{
	static readonly string[] Play = { "click btnSinglePlayer", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame", "wait 0.5" };

	// The own camera renders, listens and loops the level music at 0.5 the first time; the
	// countdown swaps in and back; footsteps play only while moving, with the ground's clip.
	[Fact]
	public void OwnCameraPlaysMusicCountdownAndFootstepsByGround()
	{
		var run = World.Start();
		run.Run(Play);
		var cam = World.Find<CameraAudio>();
		AudioSource music = cam.backgroundAudioSource, steps = cam.audioSourceWalking;
		Assert.True(cam.camera.enabled && cam.GetComponent<AudioListener>().enabled && music.isPlaying && music.loop);
		Assert.Equal("SPLEGG_NT1_muzika_master1", music.clip.name);
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, new[] { music.volume, steps.volume, PlayerPrefs.GetFloat("MusicInBackground") });
		run.Run("send \"Main Camera\" CountdownStart");
		Assert.Equal("Zvuk odbrojavanja 10 sekundi", music.clip.name);
		run.Run("send \"Main Camera\" CountdownStop");
		Assert.True(music.isPlaying && music.clip.name == "SPLEGG_NT1_muzika_master1");
		Helpers.GetShooter().transform.position = new Vector3(3, 1.2f, 10);
		run.Run("joystick 1 0", "wait 0.6");
		Assert.True(steps.isPlaying && steps.clip.name == "Trava 1");
		run.Run("joystick 0 0", "wait 0.1");
		Assert.False(steps.isPlaying);
		run.Run("joystick 1 0", "wait 1.2", "joystick 0 0");
		Assert.True(steps.isPlaying && steps.clip.name == "Beton 1");
	}

	// A level loads its own grounds; WalkingSoundSpace switches the ground and back to metal on
	// leaving; saved volumes; effects, hits and word-found at the effects volume; music unloading.
	[Fact]
	public void LevelGroundsZoneSavedVolumesEffectsAndUnloading()
	{
		var run = World.Start();
		PlayerPrefs.SetFloat("MusicInBackground", 0.2f);
		PlayerPrefs.SetFloat("SoundEffects", 0.3f);
		run.Run("click btnSinglePlayer", "wait 3", "click Splash", "wait 1");
		World.Find<dfInputManager>().levelNumber = 4;
		var zone = Kit.Obj("pesak", new Vector3(6, 2, 10)).AddComponent<Collider>();
		zone.isTrigger = true;
		zone.size = new Vector3(2, 2, 2);
		zone.gameObject.AddComponent<WalkingSoundSpace>();
		run.Run("click bntJoinDMGame", "wait 0.5");
		var cam = World.Find<CameraAudio>();
		var steps = cam.audioSourceWalking;
		Assert.Equal(new[] { 0.2f, 0.3f }, new[] { cam.backgroundAudioSource.volume, steps.volume });
		run.Run("send Player CameraAudioChangeSound 6");
		Assert.Equal("SPLEGG_ZITO_muzika_master1", cam.backgroundAudioSource.clip.name);
		var player = Helpers.GetShooter().transform;
		player.position = new Vector3(2, 1.2f, 10);
		Host.Step();
		player.position = new Vector3(6, 1.2f, 10);
		Host.Step();
		Assert.Equal("Pesak (dirt) 1", steps.clip.name);
		player.position = new Vector3(2, 1.2f, 10);
		Host.Step();
		Assert.Equal("Metal 1", steps.clip.name);

		cam.PlayEffect("Kasa");
		var effects = player.audio;
		Assert.Equal("Kasa", effects.lastOneShot.name);
		cam.PlayWordFound();
		Assert.True(effects.lastOneShot.name == "Zvuk kada se pogodi rec" && effects.volume == 0.3f);
		cam.PlayReciveHit();
		var hit = cam.GetComponents<AudioSource>()[2];
		Assert.StartsWith("Bol ", hit.lastOneShot.name);
		cam.UnLoadMusicInBackground();
		cam.CountdownStop();
		Assert.False(cam.backgroundAudioSource.isPlaying);
	}

	// A shot's egg pop, the empty-weapon click, the pop again after a refresh, the death sound, a
	// weapon with no clip.
	[Fact]
	public void WeaponPlaysPopEmptyAndDeathSounds()
	{
		var run = World.Start();
		run.Run(Play);
		var gun = Helpers.GetShooter().audio;
		run.Run("send Player NetworkShoot");
		Assert.True(gun.isPlaying && gun.clip.name == "JAJE POP");
		run.Run("send Player ShootEmptyWeaponSound");
		Assert.True(gun.isPlaying && gun.clip.name == "EmptyWeapon");
		run.Run("send Player RefreshWeaponSound");
		Assert.Equal("JAJE POP", gun.clip.name);
		run.Run("send Player SpleggerDead");
		Assert.True(gun.isPlaying && gun.clip.name == "SpleggSmrt");
		run.Run("send Player ChangeSound AK47", "send Player ChangeSound AK47");
		Assert.DoesNotContain("Exception", World.Output.ToString());
	}

	// The music slider starts at the saved volume, sets it and resets it to 0.5; the sound window
	// fades in (a click during the fade does nothing) and out; the chat option hides and shows the chat.
	[Fact]
	public void MusicSliderFollowsSetsAndResetsAndTheWindowFades()
	{
		var run = World.Start();
		PlayerPrefs.SetFloat("MusicInBackground", 0.2f);
		run.Run(Play);
		run.Run("click btnMenu", "click btnSound", "wait 0.1", "click btnSound", "wait 0.5");
		var window = Commands.Control("pnlSound");
		var slider = (dfSlider)Commands.Control("sldMusic");
		var music = World.Find<CameraAudio>().backgroundAudioSource;
		Assert.True(window.IsVisible && window.Opacity == 1);
		Assert.Equal(0.2f, slider.Value);
		run.Run("type sldMusic 0.3");
		Assert.Equal(new[] { 0.3f, 0.3f }, new[] { music.volume, PlayerPrefs.GetFloat("MusicInBackground") });
		run.Run("click btnResetMusic", "click btnSound", "wait 0.5");
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, new[] { slider.Value, music.volume, PlayerPrefs.GetFloat("MusicInBackground") });
		Assert.Equal(0, window.Opacity);
		run.Run("click lstChat", "click btnCloseOptions");
		Assert.False(Commands.Control("pnlChat").IsVisible || PlayerPrefs.GetInt("Chat") != 0);
		run.Run("click btnMenu", "click lstChat", "click btnCloseOptions");
		Assert.True(Commands.Control("pnlChat").IsVisible && PlayerPrefs.GetInt("Chat") == 1);
	}

	// A submitted chat line shows as `name: text`, markup escaped, appended; the send button
	// clears and refocuses the box, which marks chat; the HUD health clamps.
	[Fact]
	public void ChatLineIsEscapedAppendedAndTheBoxClearedAndRefocused()
	{
		var run = World.Start();
		run.Run(Play);
		var gm = World.Find<GameManager>();
		var box = (dfTextbox)Commands.Control("txtChat");
		run.Run("type txtChat a<b> & c");
		Assert.True(gm.inChat);
		gm.inChat = false;
		run.Run("click btnSend");
		Assert.True(box.Text == "" && gm.inChat);
		run.Run("type txtChat ok");
		Assert.Equal("Player: a&lt;b&gt; &amp; c<br>Player: ok<br>", ((dfRichTextLabel)Commands.Control("lblChat")).Text);
		var hud = World.Find<StatDisplay>();
		hud.Health = 130;
		Assert.Equal(100, hud.Health);
		hud.Health = -5;
		Assert.Equal(0, hud.Health);
	}

	// Sound and chat with another instance that joins later: its chat line and its shot reach here, and
	// its copy's camera neither renders, listens nor plays music.
	[Fact]
	public void OthersChatAndShotReachHereAndOnlyTheOwnCameraPlays()
	{
		var run = World.Start();
		run.RealTime = true;
		run.Run("click btnDeathmatch", "type txtName Ana", "type txtPassword abc", "click btnCreate", "wait 4", "click Splash", "wait 2", "click bntJoinDMGame");
		using var b = new Peer("b");
		b.Send("click btnDeathmatch", "type txtName Bo", "type txtPassword abc", "click btnSearch", "wait 2", "click btnJoin", "wait 4", "click Splash",
			"wait 2", "click bntJoinDMGame", "wait 1", "type txtChat hi <b> & co", "send Bo ShootOverNetwork", "wait 1", "show");
		Assert.True(b.WaitFor("lblChat [dfRichTextLabel]: Bo:", run, 40), b.Output);
		Assert.Equal("Bo: hi &lt;b&gt; &amp; co<br>", ((dfRichTextLabel)Commands.Control("lblChat")).Text);
		var bo = GameObject.Find("Bo");
		Assert.True(bo.audio.isPlaying && bo.audio.clip.name == "JAJE POP");
		var copy = bo.GetComponentInChildren<CameraAudio>();
		Assert.False(copy.camera.enabled || copy.GetComponent<AudioListener>().enabled || copy.backgroundAudioSource.isPlaying);
		Assert.Same(Helpers.GetMainCamera(), Camera.main);
		Assert.True(Helpers.GetMainCameraGO().GetComponent<CameraAudio>().backgroundAudioSource.isPlaying);
	}
}
