// The host's part: level 0, the lobby, as its scene holds it.
using UnityEngine;

public static class Lobby
{
	public static void Build()
	{
	}
}
