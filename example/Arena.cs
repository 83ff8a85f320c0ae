// The host's part: level 1, the arena, as its scene holds it.
using UnityEngine;

public static class Arena
{
	public static void Build(bool guiMain)
	{
	}
}
