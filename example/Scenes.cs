// The host's part: registers the game's two levels and its prefabs, built in code.
using UnityEngine;

public static class Scenes
{
	public static void Register(bool guiMain)
	{
		Host.RegisterLevel(0, Lobby.Build);
		Host.RegisterLevel(1, () => Arena.Build(guiMain));
		Prefabs.Register();
	}
}
