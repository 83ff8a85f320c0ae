/*
 * The room's players as PlayerDataClass records, the same on every peer. It sits on ServerCore
 * with ServerControl and a NetworkView. The host starts the list with its own record; a joining
 * client sends its record to the server, which adds it once, sends the whole list to every peer
 * (one RPC per record, after a clear) and then has every peer let the joiner in and show who
 * joined. Team changes go to every peer the same way. When a player leaves, the server tells the
 * others, who show it, and every peer drops the record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerDatabase : MonoBehaviour
{
	private List<PlayerDataClass> players = new List<PlayerDataClass>();
	private GameManager gManager;
	private string myName = string.Empty;
	private int mySkin;

	/// <summary>
	/// The level's GameManager, looked up by tag when none was handed over.
	/// </summary>
	private GameManager Manager {
		get {
			if (gManager == null) {
				GameObject manager = GameObject.FindGameObjectWithTag("manager");
				if (manager != null)
					gManager = manager.GetComponent<GameManager>();
			}
			return gManager;
		}
	}

	/// <summary>
	/// The local player's name and skin; a change also reaches this player's record on every peer.
	/// </summary>
	public void SetName(string name)
	{
		myName = name;
		ShareMyRecord();
	}

	public void SetSkin(int skin)
	{
		mySkin = skin;
		ShareMyRecord();
	}

	private void ShareMyRecord()
	{
		UpdateRecord(PlayerID(Network.player), myName, mySkin);
		networkView.RPC("UpdateRecord", RPCMode.Others, PlayerID(Network.player), myName, mySkin);
	}

	/// <summary>
	/// The host's fresh list holds only its own record; then the host lets itself in.
	/// </summary>
	public void InitializeMeAsServer(GameManager gm)
	{
		gManager = gm;
		myName = PlayerPrefs.GetString("playerName");
		mySkin = PlayerPrefs.GetInt("AvatarSkin");
		players = new List<PlayerDataClass>();
		players.Add(NewRecord(PlayerID(Network.player), myName, Constants.TEAM_PLAYER, mySkin));
		gm.ServerAllowedJoin(Network.player);
		gm.SpleggersLeft = GetAlivePlayers();
	}

	public void TellServerIJoined(GameManager gm, string name, int team, int skin)
	{
		gManager = gm;
		myName = name;
		mySkin = skin;
		networkView.RPC("AddPlayerOnServer", RPCMode.Server, Network.player, name, team, skin);
	}

	[RPC]
	void AddPlayerOnServer(NetworkPlayer player, string name, int team, int skin)
	{
		if (FindRecord(PlayerID(player)) == null)
			players.Add(NewRecord(PlayerID(player), name, team, skin));
		networkView.RPC("ClearRecords", RPCMode.Others);
		foreach (PlayerDataClass p in players) {
			networkView.RPC("ReceiveRecord", RPCMode.Others, p.networkPlayer, p.playerName, p.playerTeam, p.skinID,
				p.isAlive, p.playerKills, p.playerDead, p.spleggerScoreInGame, p.drawScoreInGame);
		}
		networkView.RPC("PlayerJoined", RPCMode.All, player, name);
	}

	[RPC]
	void ClearRecords()
	{
		players.Clear();
	}

	[RPC]
	void ReceiveRecord(int id, string name, int team, int skin, bool alive, int kills, int dead, int scoreInGame, int drawInGame)
	{
		PlayerDataClass p = NewRecord(id, name, team, skin);
		p.isAlive = alive;
		p.playerKills = kills;
		p.playerDead = dead;
		p.spleggerScoreInGame = scoreInGame;
		p.drawScoreInGame = drawInGame;
		players.Add(p);
	}

	[RPC]
	void PlayerJoined(NetworkPlayer player, string name)
	{
		GameManager gm = Manager;
		if (gm == null)
			return;
		gm.ServerAllowedJoin(player);
		gm.SomebodyJoinedGame(name);
		gm.SpleggersLeft = GetAlivePlayers();
		if (player != Network.player)
			RefreshPanel(gm);
	}

	[RPC]
	void UpdateRecord(int id, string name, int skin)
	{
		PlayerDataClass p = FindRecord(id);
		if (p != null) {
			p.playerName = name;
			p.skinID = skin;
		}
	}

	public void ChangeTeam(int player, int team)
	{
		networkView.RPC("TeamChanged", RPCMode.All, player, team);
	}

	[RPC]
	void TeamChanged(int player, int team)
	{
		PlayerDataClass p = FindRecord(player);
		if (p != null)
			p.playerTeam = team;
		if (Manager != null)
			Manager.SetTeamMembers();
	}

	void OnPlayerDisconnected(NetworkPlayer player)
	{
		// ServerControl shows the leaver here; the record goes a frame later so its name is
		// still found now.
		networkView.RPC("PlayerLeft", RPCMode.Others, player);
		StartCoroutine(DropLater(PlayerID(player)));
	}

	[RPC]
	void PlayerLeft(NetworkPlayer player)
	{
		if (Manager != null)
			Manager.ShowWhoDisconnected(player);
		Drop(PlayerID(player));
	}

	IEnumerator DropLater(int id)
	{
		yield return null;
		Drop(id);
	}

	void Drop(int id)
	{
		PlayerDataClass p = FindRecord(id);
		if (p == null)
			return;
		players.Remove(p);
		if (Manager != null) {
			Manager.SpleggersLeft = GetAlivePlayers();
			RefreshPanel(Manager);
		}
	}

	/// <summary>
	/// The live records, not copies.
	/// </summary>
	public List<PlayerDataClass> GetAll()
	{
		return players;
	}

	public int GetAlivePlayers()
	{
		int alive = 0;
		foreach (PlayerDataClass p in players) {
			if (p.isAlive)
				alive++;
		}
		return alive;
	}

	public string GetName(NetworkPlayer player)
	{
		PlayerDataClass p = FindRecord(PlayerID(player));
		return p != null ? p.playerName : string.Empty;
	}

	/// <summary>
	/// The name with the highest in-game score; empty when the room has nobody.
	/// </summary>
	public string GetWinner()
	{
		PlayerDataClass best = null;
		foreach (PlayerDataClass p in players) {
			if (best == null || p.spleggerScoreInGame > best.spleggerScoreInGame)
				best = p;
		}
		return best != null ? best.playerName : string.Empty;
	}

	public void ResetAllKills()
	{
		foreach (PlayerDataClass p in players) {
			p.playerKills = 0;
			p.spleggerScoreInGame = 0;
			p.drawScoreInGame = 0;
			p.isAlive = true;
		}
	}

	/// <summary>
	/// Rebuilds the player lists of the panel the mode uses.
	/// </summary>
	private void RefreshPanel(GameManager gm)
	{
		if (Constants.DEATHMATCH)
			gm.SetDMPanel();
		else
			gm.SetTeamMembers();
	}

	private PlayerDataClass FindRecord(int id)
	{
		return players.Find(p => p.networkPlayer == id);
	}

	private static PlayerDataClass NewRecord(int id, string name, int team, int skin)
	{
		PlayerDataClass p = new PlayerDataClass();
		p.networkPlayer = id;
		p.playerName = name;
		p.playerTeam = team;
		p.skinID = skin;
		return p;
	}

	private static int PlayerID(NetworkPlayer player)
	{
		return int.Parse(player.ToString());
	}
}
