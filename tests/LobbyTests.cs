/*
 * Opens the deathmatch page and checks the main menu's two audio sources. Index 0 plays the button
 * click and named one-shot effects such as Kasa. Index 1 loops the lobby theme at 0.5, and the
 * same value is saved as MusicInBackground on a first run.
 */
using UnityEngine;
using Xunit;

public class LobbyTests
{
	// The lobby's controls, the looping main theme at 0.5 the first time, the click and named effects.
	[Fact]
	public void LobbyOpensWithThemeAndEffects()
	{
		var run = World.Start();
		run.Run("wait 0.1", "show", "click btnDeathmatch");
		Assert.Contains("btnSinglePlayer [dfButton]", World.Output.ToString());
		var menu = World.Find<CameraAudioMainMenu>();
		AudioSource effects = menu.GetComponents<AudioSource>()[0], music = menu.GetComponents<AudioSource>()[1];
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("SPLEGG_GLAVNA_TEMA_NEW", music.clip.name);
		Assert.Equal(0.5f, music.volume);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicInBackground"));
		Assert.True(effects.isPlaying);
		Assert.Equal("Button 1", effects.clip.name);
		menu.PlayEffect("Kasa");
		Assert.Equal("Kasa", effects.lastOneShot.name);
	}
}
