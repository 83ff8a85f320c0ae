/*
 * Draws the immediate-mode menu that finds or hosts a networked room, either under a fixed world
 * id on Unity's master server or under a typed password used as the game type. A mode button
 * starts a host-list request, and 2.5 seconds later an Invoke copies the results and sets
 * roomDelayPassed, which gates the room buttons. Joining connects to the chosen host, while
 * creating starts a server, registers it and runs the GameManager setup. Both set
 * Constants.GAMESTATE to 2 and switch to the game state, in which OnGUI draws nothing. The object
 * survives scene loads, and a disconnect destroys it and reloads the current scene.
 */
using UnityEngine;
using System.Collections;

public class GUIMain : MonoBehaviour 
{
	/**************
	 *Multiplayer *
	 **************/
	enum GameState 
	{
		main,
		rooms,
		game,
		mainLocal
	}
	
	private object worldIDObject;
	/// <summary>
	/// Assigned by AutoUpdateList; it stays null until the first global request has been polled.
	/// </summary>
	private ArrayList roomsOnThatWorld;
	private ArrayList roomsOnPasswordWorld;
	
	string playerName = "imeIgraca";
	
	private int tableNumber = 1;
	/// <summary>
	/// The placeholder text doubles as the "no password" marker: find room refuses to search while
	/// the field still equals it.
	/// </summary>
	private	string localRoomPassword = "enter password";
	/// <summary>
	/// Master server game type used when listing and registering global rooms.
	/// </summary>
	private	string multiplayerWorldID = "BlockShooter3d";
	private string lblEnterPassword = "enter password tofind team mate's";
	private int buttonWidth=100;
	private int buttonHeight=50;
	private	bool drawPlayerNameTextField;
	/// <summary>
	/// Set only by the delayed list callbacks; both room pages draw their room buttons only once it
	/// is true, and each mode button clears it.
	/// </summary>
	bool roomDelayPassed;
	
	GameState gameState;


	private	void Awake()
	{
		// Keeps this object, and the GameManager on it, alive across scene loads; a disconnect
		// destroys it before reloading.
		DontDestroyOnLoad(this);
	}
	private void Start()
	{
		// A password saved by an earlier join or create replaces the placeholder.
		if (PlayerPrefs.GetString("localRoomPassword") != string.Empty) 
		{
			localRoomPassword = PlayerPrefs.GetString("localRoomPassword");
		}
		// Buttons are a third of the screen wide and a fifth of that tall; for example, a 1200 px
		// screen gives 400 by 80.
		buttonWidth = Screen.width / 3;
		buttonHeight = buttonWidth / 5;
		gameState = GameState.main;
		
	}
	
	private void Update()
	{
		
	}
	
	private void OnGUI()
	{
		switch(gameState)
		{
		case GameState.main:
			//GLobalna internetska
			if(GUI.Button(new Rect(Screen.width / 3, 30, buttonWidth, buttonHeight), "tabla 1 Global"))
			{

				roomDelayPassed = false;
				tableNumber = 1;
				Constants.GLOBAL_CONNECTION = true;
				// The request is answered asynchronously, so the room list appears about 2.5 s
				// later, when AutoUpdateList sets roomDelayPassed.
				GetActiveRooms();
				gameState =  GameState.rooms;

			}
			//j tabla1 local
			if(GUI.Button(new Rect(Screen.width / 3, 60 + buttonHeight, buttonWidth, buttonHeight), "tabla 1 Local"))
			{
				roomDelayPassed = false;
				tableNumber = 1;
				Constants.GLOBAL_CONNECTION = false;
				// The local page sends no request until find room is pressed with a password.
				gameState = GameState.mainLocal;
			}
			break;
		case GameState.rooms:
			if(roomDelayPassed)
			{
				if (roomsOnThatWorld!=null)
				{
					
					//if found any game rooms display a button foreach of them
					int counter =0;
					
					foreach(HostData host in roomsOnThatWorld)
					{
						counter += 1;
						// Buttons stack downward: the nth room sits at y = 30 + n × buttonHeight,
						// so the first lands one button height below the top row.
						if(GUI.Button(new Rect(Screen.width / 3, 30 + buttonHeight * counter, buttonWidth, buttonHeight), host.gameName.ToString()))
						{
							
							Constants.GAMESTATE = 2;
							gameState = GameState.game;
							
							// Builds a log string of every host address paired with the port, e.g.
							// two addresses give "[a:port b:port ]".
							string iptext = "[";
							
							foreach(string address in host.ip)
							{
								iptext = iptext + address + ":" + host.port + " ";
							}
							
							iptext = iptext + "]";
							
							Debug.Log(iptext);
							
							PlayerPrefs.SetString("playerName", playerName);

							Network.Connect(host);
						}
					}
				}
				GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
				GUI.skin.textField.name = "playerNameTextF";
				// The name is capped at 40 characters and is only written to PlayerPrefs when a
				// room is joined or created.
				playerName = GUI.TextField(new Rect(Screen.width - 150, 60 + buttonHeight, 150, buttonHeight), playerName, 40);
				
				if(GUI.Button(new Rect(Screen.width * 2 / 3, 30, buttonWidth, buttonHeight), "create"))
				{
					PlayerPrefs.SetString("playerName", playerName);
					// CreateMultiplayerWorld registers under the current world id before it is
					// changed below; roomsOnThatWorld was assigned by AutoUpdateList before
					// roomDelayPassed let this button appear.
					CreateMultiplayerWorld();
					roomsOnThatWorld.Clear();
					multiplayerWorldID = "tabla1";
				}
			}
			break;
		case GameState.mainLocal:
			
			GUI.Label(new Rect(Screen.width / 3, 30, buttonWidth, buttonHeight), "local main page");
			GUI.Label(new Rect(Screen.width / 6, 50, buttonWidth, buttonHeight), lblEnterPassword);
			GUI.skin.textField.alignment = TextAnchor.MiddleCenter;
			GUI.skin.textField.name = "passwordTextF";
			localRoomPassword = GUI.TextField(new Rect(Screen.width / 6, 65, 150, buttonHeight), localRoomPassword);
			
			if(GUI.Button(new Rect(Screen.width / 6 + buttonWidth, 50, buttonWidth, buttonHeight), "find room"))
			{
				// Only the untouched placeholder is refused; an emptied field still searches.
				if (localRoomPassword != "enter password")
				{
					// Each click sends a new request and schedules another poll 2.5 s later.
					GetActiveRoomsLocal();
				}
				else
				{
					lblEnterPassword="you must enter password";
				}
			}
			
			if(roomDelayPassed)
			{
				//if there are any game rooms
				if(roomsOnPasswordWorld.Count != 0)
				{
					//if found any game rooms display a button foreach of them
					int counter =0;
					
					foreach(HostData host in roomsOnPasswordWorld)
					{
						counter += 1;
						if(GUI.Button(new Rect(Screen.width / 3, 30 + buttonHeight * counter, buttonWidth, buttonHeight), host.gameName.ToString()))
						{
							Constants.GAMESTATE = 2;
							gameState = GameState.game;
							
							// Saving the password here lets Start restore it on the next launch.
							PlayerPrefs.SetString("localRoomPassword", localRoomPassword);
							Network.Connect(host);
						}
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width * 2 / 3, 30, buttonWidth, buttonHeight), "create"))
					{
						PlayerPrefs.SetString("localRoomPassword", localRoomPassword);
						CreatePasswordWorld();
						multiplayerWorldID = "tabla1";
					}
				}
			}
			
			break;
		default:
			break;
		}
		
	}
	
	/*********************
	 * Multiplayer stuff *
	 *********************/

	private void GetActiveRooms()
	{
		// The world id serves as the game type, so only rooms registered under the same id are
		// listed.
		MasterServer.RequestHostList (multiplayerWorldID);
		// The 2.5 s delay gives the master server time to answer before the list is polled.
		Invoke ("AutoUpdateList", 2.5f);
	}
	private void GetActiveRoomsLocal()
	{
		// The password is the game type here, so only rooms registered with that exact password
		// are listed.
		MasterServer.RequestHostList (localRoomPassword);
		Invoke ("AutoUpdateListLocal", 2.5f);
	}
	private void AutoUpdateList()
	{
		
		roomsOnThatWorld = new ArrayList ();
		// Copies any hosts and clears the master server's cached list; an empty result leaves an
		// empty list, but the page still unlocks.
		if(MasterServer.PollHostList().Length != 0)
		{
			foreach(HostData host in MasterServer.PollHostList())
			{
				roomsOnThatWorld.Add(host);
			}
			MasterServer.ClearHostList();
		}
		roomDelayPassed = true;
	}
	
	private void AutoUpdateListLocal()
	{
		roomsOnPasswordWorld = new ArrayList ();
		if(MasterServer.PollHostList().Length != 0)
		{
			foreach(HostData host in MasterServer.PollHostList())
			{
				roomsOnPasswordWorld.Add(host);
			}
			MasterServer.ClearHostList();
		}
		roomDelayPassed = true;
	}
	
	private void CreateMultiplayerWorld()
	{
		Constants.GAMESTATE = 2;

		// Switching state first hides the menu; the server that follows accepts 5 connections on
		// port 25002 and uses NAT punchthrough when the machine has no public address.
		gameState = GameState.game;
		/**** lokalni server *************************/
		Network.InitializeServer(5, 25002, !Network.HavePublicAddress());/**(jel ovaj server netko dostupan outside, LAN*/
		
		// The room name is built from the typed player name, and registering under the world id
		// makes the room visible to GetActiveRooms on other machines.
		MasterServer.RegisterHost(multiplayerWorldID, playerName + "'s room", "shooter 3d");/*  zovi MasterServer */
		
		StartCoroutine(SetupMultiplayerGame());
		
	}
	private void CreatePasswordWorld()
	{
		Constants.GAMESTATE = 2;

		gameState = GameState.game;
		/**** lokalni server *************************/
		Network.InitializeServer(5, 25002, !Network.HavePublicAddress());/**(jel ovaj server netko dostupan outside, LAN*/
		
		// Registering under the password as game type is what lets GetActiveRoomsLocal on another
		// machine find this room.
		MasterServer.RegisterHost(localRoomPassword, playerName + "'s room", "shooter 3d");/*  zovi MasterServer */
		
		StartCoroutine(SetupMultiplayerGame());

	}
	
	public void JoinMultiplayerWorld()
	{
		Constants.GAMESTATE = 2;
		gameState = GameState.game;
		StartCoroutine(SetupMultiplayerGame());
	}
	
	void OnConnectedToServer ()
	{
		JoinMultiplayerWorld();
	}
	
	void OnDisconnectedFromServer () 
	{
		
		// Reloads the current scene when the connection ends; this object goes with it, so only the
		// reloaded scene's menu remains.
		Destroy(gameObject);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	void OnPlayerDisconnected (NetworkPlayer networkPlayer)
	{
		// The departed player's buffered RPCs are removed before their networked objects are
		// destroyed, so later joiners are not sent calls for objects that no longer exist.
		Network.RemoveRPCs(networkPlayer);
		Network.DestroyPlayerObjects(networkPlayer);
	}
	
	public IEnumerator SetupMultiplayerGame()
	{
		// The GameManager setup runs synchronously in the coroutine's first step; the 0.2 s wait
		// after it delays nothing.
		transform.GetComponent<GameManager>().SetupMultiplayerGame();
		yield return new WaitForSeconds (.2f);
	}
	
}
