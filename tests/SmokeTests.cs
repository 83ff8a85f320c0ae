using UnityEngine;
using Xunit;

public class SmokeTests
{
	[Fact]
	public void LobbyLoads()
	{
		var run = World.Start();
		run.Run("wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}
}
