/*
 * Takes a deathmatch host into the arena and checks the player it spawns. The player has an owned
 * network view and the Player tag. The main camera hangs under it and plays background music. The
 * third-person avatar is hidden while the first-person camera shows skin0. The weapon point sits
 * two levels below the main camera. Nothing in the log mentions an exception.
 */
using UnityEngine;
using Xunit;

public class PrefabTests
{
	// A deathmatch host's JoinDMGame spawns the player prefab with Network.Instantiate (SetupDMGame).
	[Fact]
	public void HostSpawnsItsWiredPlayerOverTheNetwork()
	{
		var run = World.Start();
		run.Run("click btnDeathmatch", "click btnCreate", "wait 3", "click Splash", "wait 1", "click bntJoinDMGame", "wait 1");
		GameObject p = Helpers.GetShooter();
		var anim = p.GetComponent<AnimationController>();
		Assert.True(Network.isServer && p.networkView.isMine && p.tag == "Player");
		Assert.Same(Camera.main, Helpers.GetMainCamera());
		Assert.Same(p.transform, Camera.main.transform.parent);
		Assert.True(Camera.main.GetComponent<CameraAudio>().backgroundAudioSource.isPlaying);
		Assert.True(!anim.avatar.activeSelf && anim.cameraFPS.gameObject.activeSelf);
		Assert.Equal("skin0", anim.avatarFPS.transform.FindChild("Avatar_FPS").renderer.material.name);
		Assert.Same(Camera.main.transform, Helpers.WeaponPoz.transform.parent.parent);
		Assert.DoesNotContain("Exception", World.Output.ToString());
	}
}
