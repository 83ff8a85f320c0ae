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
		PlayerDataClass temp;
		temp = new PlayerDataClass();
		temp.networkPlayer = networkPlayer;
		temp.playerName = playerName;
		temp.playerKills = playerKills;
		temp.playerDead = playerDead;
		temp.skinID = skinID;
		temp.isAlive = isAlive;
		temp.spleggerScore = spleggerScore;
		temp.killedBeforeMe = killedBeforeMe;
		temp.spleggerScoreInGame = spleggerScoreInGame;
		return temp;
	}
}
