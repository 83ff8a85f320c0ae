/*
 * Holds one player's match record (network id, name, kills, deaths, team, skin, alive flag and
 * scores) and can hand out a separate copy of itself.
 */
using UnityEngine;

public class PlayerDataClass {
	public int networkPlayer;
	public string playerName;
	public int playerKills;
	public int playerDead;
	public int playerTeam;
	public int skinID;
	public bool isAlive = true;
	public int playerScore;
	public int killedBeforeMe;
	public int spleggerScore;

	public int spleggerScoreInGame;
	public int drawScoreInGame;

	public PlayerDataClass(){

	}

	/// <summary>
	/// Builds a fresh instance and copies each field assigned below into it, so later changes to
	/// the copy leave this record untouched.
	/// </summary>
	public PlayerDataClass Copy() {
		PlayerDataClass copy;
		copy = new PlayerDataClass();
		copy.networkPlayer = networkPlayer;
		copy.playerName = playerName;
		copy.playerKills = playerKills;
		copy.playerDead = playerDead;
		copy.skinID = skinID;
		copy.isAlive = isAlive;
		copy.spleggerScore = spleggerScore;
		copy.killedBeforeMe = killedBeforeMe;
		copy.spleggerScoreInGame = spleggerScoreInGame;
		return copy;
	}
}
