/*
 * Drives the lobby by text commands into single player, checks the printed deathmatch join button,
 * then joins and checks the terrain's four meshes and their printed size.
 */
using UnityEngine;
using Xunit;

public class ArenaSceneTests
{
	[Fact]
	public void SinglePlayerReachesTheDeathmatchPanelAndJoiningBuildsTheTerrain()
	{
		var run = World.Start();
		run.Run("click btnSinglePlayer", "wait 3", "click Splash", "wait 1", "show");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("bntJoinDMGame [dfButton]: Join game", World.Output.ToString());
		run.Run("click bntJoinDMGame", "wait 0.5", "scene");
		Assert.Equal(4, GameObject.FindGameObjectWithTag("Teren").GetComponentsInChildren<MeshFilter>().Length);
		Assert.Contains("mesh 2304 vertices 1152 triangles", World.Output.ToString());
	}
}
