/*
 * Game-wide state shared by every script: the build version (3, the premium build with the 40 x 40
 * floor), the lobby's mode choice, the local player's team and the current level, and the flags for
 * a finished game and for shooting once a level is built.
 */
using UnityEngine;

public class Constants
{
	public static int BUILD_IT_VERSION = (int)global::BUILD_IT_VERSION.BIT_PREMIUM;
	/// <summary>
	/// Deathmatch when true, cooperative when false; only the lobby's DfManager sets it.
	/// </summary>
	public static bool DEATHMATCH = false;
	/// <summary>
	/// The local player's team: 0 neutral, 1 red, 2 blue.
	/// </summary>
	public static int TEAM_PLAYER = 0;
	public static int level_Number = 0;
	public static bool IS_GAME_FINISHED = false;
	public static bool CAN_SHOOT = false;
	public static bool GLOBAL_CONNECTION = false;
	/// <summary>
	/// 2 once the immediate-mode menu has handed over to the game.
	/// </summary>
	public static int GAMESTATE = 0;
}
