/*
 * Keeps the cube terrain in step across the network. A level is built once per session. A client
 * asks the server, the server builds its own level and tells the other peers to build theirs, and
 * alreadyCreated blocks any second build until ClearTerrain resets it. Every block added or
 * removed goes through CreateBox or DeleteBox. These edit the terrain through Helpers, rebuild the
 * affected Country mesh, and repeat the change on the other peers by RPC when onPlayerPhone is
 * set. changesTerein records changed cells so the server can send them to a late joiner, together
 * with the level timer, as a JSON string cut into pieces; cells changed while no mesh can be
 * rebuilt wait in createdWhileEntering for CreateLevelJoin.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;

public class SpleggGameManager : MonoBehaviour
{
	#region Const

	private Creator creator;
	public bool alreadyCreated;
	private Transform RayPos;
	public Material chunkMaterial;
	public Material waterMaterial;

	#endregion

	private GameManager gameManager;

	/// <summary>
	/// Maps a cell key from Helpers.KeyCountry to the cell's latest cube id, 0 once removed. The
	/// server serializes this map for late joiners.
	/// </summary>
	public Dictionary<string, int> changesTerein = new Dictionary<string, int> (); // playerphone tip, prvi  je x

	/// <summary>
	/// Holds cells whose cube was set while no Country mesh could be rebuilt, either because
	/// Creator was still null or because CreateCube returned null. Keys match changesTerein, and
	/// each value is the id read back from the terrain. CreateLevelJoin replays them.
	/// </summary>
	public Dictionary<string, int> createdWhileEntering =
		new Dictionary<string, int> ();	// sva polja stvorena dok se drugi igrace povezuje na server

	/// <summary>
	/// Collects the JSON pieces received from the server. OnJoinCheck empties it before each
	/// request, so pieces of an earlier answer don't mix in.
	/// </summary>
	private string jsonSplit = string.Empty;

	public Creator Creator {
		get {
			return creator;
		}
		set {
			creator = value;
		}
	}

	/// <summary>
	/// On a client this only sends the level number to the server, and the build happens when
	/// IsCreatedFromServer comes back. On the server it builds at once and announces the level to
	/// every other peer.
	/// </summary>
	public void CreateLevel (int lvlNum)
	{
		if (!alreadyCreated) {
			if (!Network.isServer) {
				networkView.RPC ("AskServerIsCreated", RPCMode.Server, lvlNum); // salje serveru svoje info za kreiranje lvl
			}
			else {
				Constants.level_Number = lvlNum;

				alreadyCreated = true;

				Helpers.GetShooter ().GetComponent<AnimationController> ().CameraAudioChangeSound (Constants.level_Number);
				creator = new Creator (lvlNum, chunkMaterial, waterMaterial);
				networkView.RPC ("IsCreatedFromServer", RPCMode.Others, lvlNum);
			}
		}
	}



	/// <summary>
	/// Runs on the server. It broadcasts IsCreatedFromServer before checking alreadyCreated, so the
	/// asker gets an answer even when the server already has a level, and then names that level;
	/// peers that already built ignore it. The server builds its own level only if it has none, so
	/// the first request to arrive picks the level.
	/// </summary>
	[RPC]
	void AskServerIsCreated (int lvlNum)
	{
		networkView.RPC ("IsCreatedFromServer", RPCMode.Others, alreadyCreated ? Constants.level_Number : lvlNum);

		if (!alreadyCreated) {
			Constants.level_Number = lvlNum;
			alreadyCreated = true;

			if (Helpers.GetShooter () != null)
				Helpers.GetShooter ().GetComponent<AnimationController> ().CameraAudioChangeSound (Constants.level_Number);
			creator = new Creator (lvlNum, chunkMaterial, waterMaterial);
		}
	}

	/// <summary>
	/// Builds only when a shooter object exists. If none is found, the flag is still set and no
	/// Creator is made, so later block changes land in createdWhileEntering until CreateLevelJoin
	/// builds the meshes.
	/// </summary>
	[RPC]
	void IsCreatedFromServer (int lvlNum)
	{
		if (!alreadyCreated) {
			alreadyCreated = true;
			Constants.level_Number = lvlNum;

			if (Helpers.GetShooter () != null) {
				Helpers.GetShooter ().GetComponent<AnimationController> ().CameraAudioChangeSound (Constants.level_Number);
				creator = new Creator (lvlNum, chunkMaterial, waterMaterial);
			}
		}
	}

	/// <summary>
	/// Late-join build: the Creator receives the joined JSON of changed cells along with the level
	/// number.
	/// </summary>
	public void CreateLevel (int lvlNum, string allChanges)
	{
		if (!alreadyCreated) {
			Constants.level_Number = lvlNum;
			alreadyCreated = true;
			creator = new Creator (lvlNum, chunkMaterial, waterMaterial, allChanges);
		}
	}

	/// <summary>
	/// Kada se playerphone konektuje na server, treba da ga obavestim da je potrebno da se sve redifinise raspored polja
	/// </summary>
	public void OnJoinCheck ()
	{
		jsonSplit = string.Empty;
		// Sends this player's own id so that it can pick out the server's answer, which is
		// broadcast to all peers.
		networkView.RPC ("CallOnServerDataChanges", RPCMode.Server, Network.player);

			Debug.Log ("OnJoinCheck pitam server");
	}

	public void CreateBox (Vector3 eggPos, int id, bool onPlayerPhone)
	{
		// Casting truncates toward zero, so 3.7 becomes 3; for non-negative coordinates this gives
		// the cube that contains the point.
		int x = (int)eggPos.x;
		int y = (int)eggPos.y;
		int z = (int)eggPos.z;

		CreateBox (x, y, z, id, onPlayerPhone);
	}

	public void CreateBox (int x, int y, int z, int id, bool onPlayerPhone)
	{
		// CreateCube returns the Country whose mesh must be rebuilt, or null. A null result or a
		// missing Creator defers the cell to createdWhileEntering.
		Country country = Helpers.CreateCube (x, y, z, id);
		string key = Helpers.KeyCountry (x, y, z);
		
		changesTerein[key] = id;
		
		if (country != null && this.Creator != null) {
			this.Creator.CreateMesh (country);
		} else if (!createdWhileEntering.ContainsKey (key)) {
			createdWhileEntering.Add (key, Helpers.GetCountryCubeId (x, y, z));
		}

		// Only the peer where the change started passes true. The RPC handlers apply the change
		// locally without resending it, so each change crosses the network once.
		if (onPlayerPhone) {
			networkView.RPC ("CreateBoxOverNet", RPCMode.Others, x, y, z, id);
		}
	}

	public void DeleteBox (Vector3 eggPos, bool onPlayerPhone)
	{
		int x = (int)eggPos.x;
		int y = (int)eggPos.y;
		int z = (int)eggPos.z;

		DeleteBox (x, y, z, onPlayerPhone);
	}



	public void DeleteBox (int x, int y, int z, bool onPlayerPhone)
	{
		Country country = Helpers.DeleteCube (x, y, z);
		string key = Helpers.KeyCountry (x, y, z);

		// A removed cell is kept as 0, so late joiners remove it too.
		changesTerein[key] = 0;
		if (country != null && this.Creator != null) {
			this.Creator.CreateMesh (country);
		}

		if (onPlayerPhone) {			
			networkView.RPC ("DeleteBoxOverNet", RPCMode.Others, x, y, z);
		}
	}

	/// <summary>
	/// Runs on the server. Each changed cell becomes an entry holding "kljuc" with the key and
	/// "value" with the id, stored under the string keys "0", "1" and so on. The whole map is then
	/// serialized with MiniJSON.
	/// </summary>
	[RPC]
	private void CallOnServerDataChanges (NetworkPlayer player)
	{
		Debug.Log ("Server pitan za stanje");
		string returnValue;
		Dictionary<string, object> options = new Dictionary<string, object> ();

		int i = 0;
		foreach (var option in changesTerein.Keys) {
			Dictionary<string, object> pairs = new Dictionary<string, object> ();
			pairs ["kljuc"] = option;
			pairs ["value"] = changesTerein [option];
			options.Add (i.ToString (), pairs);
			i++;
		}

		returnValue = Json.Serialize (options);

		int pieceCount = 0;
		// Pieces hold 4050 characters. The count is the integer part of length / 4050, plus one
		// when a fraction remains. So 10000 characters give 2.469 and pieceCount = 3, exactly 8100
		// give pieceCount = 2, and 3000 give 0.74 and pieceCount = 1.
		float size = 4050; // max je 4080, ali hocu da bude 0 na 1000
		float currentSize = returnValue.Length;

		if (currentSize > 0) {
			string telo = (currentSize / size).ToString (System.Globalization.CultureInfo.InvariantCulture);
			string[] parts = telo.Split ('.');
			pieceCount = Convert.ToInt32 (parts [0]);

			if (parts.Length > 1) {
				pieceCount++;
			}
		}

		if (gameManager == null) {
			gameManager = GameObject.FindObjectOfType (typeof(GameManager)) as GameManager;
		}

		float levelTimer = gameManager.LevelTimer;

		// A single piece is sent with part 0, which tells the receiver it is the last one and the
		// level can be built.
		if (pieceCount <= 1) {
			networkView.RPC ("ReciveChangesFromServer", RPCMode.Others, player, Constants.level_Number, returnValue, levelTimer, 0, Constants.IS_GAME_FINISHED);
		} else {
			string[] povratak = new string[pieceCount];

			// Every piece but the last carries pieceCount - j as its part number, counting down, and the
			// last carries 0. For 10000 characters, pieces of 4050, 4050 and 1900 characters go
			// out with parts 3, 2 and 0.
			for (int j = 0; j < pieceCount; j++) {
				if (j < pieceCount - 1) {
					povratak [j] = returnValue.Substring ((int)(j * size), (int)size);
					networkView.RPC ("ReciveChangesFromServer", RPCMode.Others, player, Constants.level_Number, povratak [j], levelTimer, pieceCount - j, Constants.IS_GAME_FINISHED);
				}
				else {
					povratak [j] = returnValue.Substring ((int)(j * size), (int)(currentSize - j * size));
					networkView.RPC ("ReciveChangesFromServer", RPCMode.Others, player, Constants.level_Number, povratak [j], levelTimer, 0,	Constants.IS_GAME_FINISHED);
				}
			}
		}
	}

	/// <summary>
	/// Sent to all peers, but each peer keeps it only when the player argument is itself. Pieces
	/// are appended in arrival order, and part 0 marks the last one. At that point the timer label
	/// is shown, the timer is set from the server's value, and the level is built from the joined
	/// string.
	/// </summary>
	[RPC]
	private void ReciveChangesFromServer (NetworkPlayer player, int lvlNum, string allBlocksString, float timeSinceStart, int part, bool isfinished)
	{
		Debug.Log("vratio info");
		if (player == Network.player) {
			Constants.IS_GAME_FINISHED = isfinished;
			jsonSplit += allBlocksString;

			if (part == 0) {
				if (gameManager == null) {
					gameManager = GameObject.FindObjectOfType (typeof(GameManager)) as GameManager;
				}

				gameManager.lblTimer.IsVisible = true;

				gameManager.LevelTimer = timeSinceStart;
				Constants.level_Number = lvlNum;
				CreateLevel (1, jsonSplit);
			}
		}
	}

	/// <summary>
	/// Applies a block addition from another peer without sending it on. Like CreateBox, it defers
	/// the cell to createdWhileEntering when no mesh can be rebuilt.
	/// </summary>
	[RPC]
	private void CreateBoxOverNet (int x, int y, int z, int id)
	{
		Debug.Log("kreira box preko mreze");
		string key = Helpers.KeyCountry (x, y, z);
		
		changesTerein[key] = id;
		
		Country country = Helpers.CreateCube (x, y, z, id);
		if (country != null && this.Creator != null) {
			this.Creator.CreateMesh (country);

		} else {
			string key2 = Helpers.KeyCountry (x, y, z);

			if (!createdWhileEntering.ContainsKey (key2)) {
				createdWhileEntering.Add (key2, Helpers.GetCountryCubeId (x, y, z));
			}
		}
	}

	/// <summary>
	/// Applies a removal from another peer and records the cell with id 0.
	/// </summary>
	[RPC]
	void DeleteBoxOverNet (int x, int y, int z)
	{
		string key = Helpers.KeyCountry (x, y, z);
		
		changesTerein[key] = 0;
		
		Country country = Helpers.DeleteCube (x, y, z);

		if (country != null && this.Creator != null) {
			this.Creator.CreateMesh (country);
		}
	}

	/// <summary>
	/// Builds a fresh Creator for the current level and replays each deferred cell. Cells that
	/// share a Country are collected once, so each affected mesh is rebuilt once rather than once
	/// per cell.
	/// </summary>
	public void CreateLevelJoin ()
	{
		creator = new Creator (Constants.level_Number, chunkMaterial, waterMaterial);

		var lista = new List<Country> ();

		foreach (string key in createdWhileEntering.Keys) {
			int[] poz = Helpers.KeyToInts (key);
			Country country = Helpers.CreateCube (poz [0], poz [1], poz [2], createdWhileEntering [key]);

			if (country != null && !lista.Contains (country)) {
				lista.Add (country);
			}
		}

		foreach (Country country in lista) {
			creator.CreateMesh (country);
		}
	}

	/// <summary>
	/// Tears down the meshes, terrain data and recorded changes and resets alreadyCreated, so the
	/// next CreateLevel call builds again.
	/// </summary>
	public void ClearTerrain ()
	{
		if (this.Creator != null) {
			this.Creator.DeleteTerrain ();
		}

		createdWhileEntering.Clear ();
		changesTerein.Clear ();
		Helpers.ClearTerenData ();

		creator = null;
		alreadyCreated = false;
	}

	/// <summary>
	/// Returns the field itself, so callers see and can change the live map.
	/// </summary>
	public Dictionary<string, int> GetCreatedListWhileEntering ()
	{
		return createdWhileEntering;
	}
}
