// The host's part: the prefabs the game loads by path, as their prefab files hold them.
using UnityEngine;

public static class Prefabs
{
	public static void Register()
	{
	}
}
