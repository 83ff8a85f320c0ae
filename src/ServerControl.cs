/*
 * Connects the game to a master server, finds or hosts rooms there, and handles Unity's network
 * callbacks for the whole session. Awake points MasterServer and NAT facilitation at a fixed host,
 * and the geolocation coroutine can pick the server nearest the device instead. A room lookup sets
 * one of two flags and requests a host list. OnMasterServerEvent hands the arriving list to
 * ProcessHostList, which either joins the first room with a free slot or fills the UI list. A
 * client's chosen HostData is kept until a game level loads. OnLevelWasLoaded then starts
 * connecting, and failures retry through TryToConnect before it falls back to scene 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml;
using MiniJSON;

public class ServerControl : MonoBehaviour
{
    private double Latitude;

    private double Longitude;
   /// <summary>
   /// Filled from the location response by GeoLocation and GetLocation.
   /// </summary>
   private  string Ip = String.Empty;
  private  string City = String.Empty;
  /// <summary>
  /// Used as the MasterServer gameType and rewritten by every lookup and create call.
  /// </summary>
  private string multiplayerWorldID = "buildit3ImeTable";
  /// <summary>
  /// Serves both as the master server port and as the listen port passed to
  /// Network.InitializeServer; ResetIP and GeoLocation overwrite it.
  /// </summary>
  private int port = 25001;
  public DfManager dFGUIManager;
  public GameManager gameManager;
  /// <summary>
  /// Host that TryToConnect connects to, set through SetHostData.
  /// </summary>
  private HostData roomHostData;
  private CommunicationWindow chat;
  private string masterIpAddress = "192.168.4.113";

  private bool alreadyJoinedRoom;
  /// <summary>
  /// Counts connect attempts since the last game level loaded; TryToConnect gives up once it passes
  /// 3.
  /// </summary>
  private int numberOfTries = 0;

  /// <summary>
  /// Set only while a global lookup may still auto-join a room; the 5 second Invoke or an arriving
  /// host list clears it.
  /// </summary>
  private bool roomGlobalDelayPassed;
  /// <summary>
  /// Set while a password lookup waits for hosts to show in the UI list.
  /// </summary>
  private bool roomLocalDelayPassed;

  private bool alreadyAwaked = false;
    // Use this for initialization
    void Awake()
    {
     // Start runs after Awake and sets 30, so this value holds only until then.
     Application.targetFrameRate = 60;
     chat = transform.GetComponent<CommunicationWindow>();
     chat.enabled = false;
     // Keeps this object across scene loads, so it has to be destroyed explicitly when the session
     // ends.
     DontDestroyOnLoad(this);
     if (!alreadyAwaked)
     {
        alreadyAwaked = true;
        ResetIP();
     }
    }

 // Use this for initialization
 void Start()
 {
    // Keeps the screen on during play.
    Screen.sleepTimeout = SleepTimeout.NeverSleep;

    Application.targetFrameRate = 30;
    // Versions not listed keep the world id the field was initialised with.
    switch (Constants.BUILD_IT_VERSION)
    {
       case 1:
          multiplayerWorldID = "builditImeTable";
          break;
       case 2:
          multiplayerWorldID = "buildit2ImeTable";
          break;
       case 3:
          multiplayerWorldID = "buildit3ImeTable";
          break;
       case 100:
          multiplayerWorldID = "skyblockImeTable";
          break;
       default:
          break;
    }
 }
     /// <summary>
     /// Points MasterServer and the NAT facilitator at one fixed host, which both use with separate
     /// ports.
     /// </summary>
     private void ResetIP()
  {
       port = 23466;
       masterIpAddress = "master.example";
       MasterServer.ipAddress = masterIpAddress;
    MasterServer.port = port;
    Network.natFacilitatorIP = masterIpAddress;
    Network.natFacilitatorPort = 50005;
  }
   
   /// <summary>
   /// Waits for GeoLocation to choose masterIpAddress and port, then applies them the same way
   /// ResetIP does. If geolocation fails, whatever the fields already hold is applied.
   /// </summary>
   private IEnumerator SetUpMasterServer()
   {
    yield return StartCoroutine(GeoLocation());

    MasterServer.ipAddress = masterIpAddress;
    MasterServer.port = port;
    Network.natFacilitatorIP = masterIpAddress;
    Network.natFacilitatorPort = 50005;
   }


  /// <summary>
  /// CommunicationWindow is disabled in Awake and stays off until this call.
  /// </summary>
  public void ShowChat()
  {
     chat.enabled = true;
  }

   /// <summary>
   /// Builds the table's game type, for example version 3 with deathmatch on and table 7 gives
   /// "buildit3DM7". With deathmatch off, every version gives just "7".
   /// </summary>
   public void GetActiveRoomsGlobal(int tableNum)
   {
      #region curent table
      switch (Constants.BUILD_IT_VERSION)
      {
         case 1:
            if (Constants.DEATHMATCH)
               multiplayerWorldID = "builditDM" + tableNum;
            else
               multiplayerWorldID = tableNum + "";
            break;
         case 2:
            if (Constants.DEATHMATCH)
               multiplayerWorldID = "buildit2DM" + tableNum;
            else
               multiplayerWorldID = tableNum + "";
            break;
         case 3:
            if (Constants.DEATHMATCH)
               multiplayerWorldID = "buildit3DM" + tableNum;
            else
               multiplayerWorldID = tableNum + "";
            break;
         case 100:
            if (Constants.DEATHMATCH)
               multiplayerWorldID = "skyblockDM" + tableNum;
            else
               multiplayerWorldID = tableNum + "";
            break;
         default:
            if (Constants.DEATHMATCH)
               multiplayerWorldID = "builditDM" + tableNum;
            else
               multiplayerWorldID = tableNum + "";
            break;
      }
      #endregion
      MasterServer.RequestHostList(multiplayerWorldID);
      roomLocalDelayPassed = false;
      roomGlobalDelayPassed = true;
      // If no list with hosts arrives within 5 seconds, CreateGlobalRoomCoopAfterDelay clears the
      // flag and hands over to dFGUIManager.TeamFromGlobalRooms. CreateOrJoinRoom cancels this
      // Invoke when hosts do arrive, and so do creating a room and a password search.
      Invoke("CreateGlobalRoomCoopAfterDelay", 5);

   }

   private void CreateGlobalRoomCoopAfterDelay()
   {
      roomGlobalDelayPassed = false;
      dFGUIManager.TeamFromGlobalRooms();
   }

   /// <summary>
   /// A password room is found only through the exact prefix plus password, for example version 2
   /// with "abc" asks for "buildit2abc". Results go into the UI list and are not joined
   /// automatically.
   /// </summary>
   public void GetActiveRoomsLocal(string password)
   {
      switch (Constants.BUILD_IT_VERSION)
      {
         case 1:
            multiplayerWorldID = "buildit" + password;
            break;
         case 2:
            multiplayerWorldID = "buildit2" + password;
            break;
         case 3:
            multiplayerWorldID = "buildit3" + password;
            break;
         case 100:
            multiplayerWorldID = "skyblock" + password;
            break;
         default:
            multiplayerWorldID = "buildit" + password; 
            break;
      }
      MasterServer.RequestHostList(multiplayerWorldID);
      CancelInvoke("CreateGlobalRoomCoopAfterDelay");
      roomGlobalDelayPassed = false;
      roomLocalDelayPassed = true;
   }



  /// <summary>
  /// Runs on each HostListReceived event. An empty list leaves the flag set, so a later list can
  /// still be handled until the delay or another lookup clears it.
  /// </summary>
  protected  void ProcessHostList()
  {
     #region part that works for JOIN button in global
     if (roomGlobalDelayPassed)
     {
        if (MasterServer.PollHostList().Length != 0)
        {
           HostData[] data = new HostData[MasterServer.PollHostList().Length];
           int counterData = 0;
           foreach (HostData element in MasterServer.PollHostList())
           {
              data[counterData] = element;
              counterData++;
           }
           // Clearing the stored list stops a repeated HostListReceived from handling the same
           // hosts twice.
           MasterServer.ClearHostList();
           roomGlobalDelayPassed = false;
           CreateOrJoinRoom(data);
        }

     }
     #endregion
     #region part that works for SEARCH button for not secured rooms
     if (roomLocalDelayPassed)
     {
        if (MasterServer.PollHostList().Length != 0)
        {
           foreach (HostData element in MasterServer.PollHostList())
           {
              dFGUIManager.AddRoomToListLocal(element);
           }
           MasterServer.ClearHostList();
           roomLocalDelayPassed = false;
        }

     }
    #endregion

  }
   private void CreateOrJoinRoom(HostData[] hosts)
   {
      CancelInvoke("CreateGlobalRoomCoopAfterDelay");
    // Takes the first host with a free slot in list order. With rooms at 4/4 and 2/4 it joins the
    // second; if every room is full, the same fallback as the timeout runs.
    var freeRoom = hosts.FirstOrDefault(g => g.connectedPlayers < g.playerLimit);
    if(freeRoom == null)
    {
       dFGUIManager.TeamFromGlobalRooms();
    }
    else
    {
     dFGUIManager.JoinTeam(freeRoom);
    }
   }

   /// <summary>
   /// Hosts a public room. The gameType is the table key and the comment field carries the mode
   /// name.
   /// </summary>
   public void CreateRoomGlobal(string playerName, int maxPlayers, int tableNumber)
   {
      CancelInvoke("CreateGlobalRoomCoopAfterDelay");
      roomLocalDelayPassed = false;
      roomGlobalDelayPassed = false;
      string deathMatch;
      
      #region curent table
      switch (Constants.BUILD_IT_VERSION)
      {
         case 1:
            if (Constants.DEATHMATCH)
            {
               deathMatch = "builditDeathMatch";
               multiplayerWorldID = "builditDM" + tableNumber;
            }
            else
            {
               deathMatch = "builditCoorporate";
               multiplayerWorldID = tableNumber + "";
            }
            break;
         case 2:
            if (Constants.DEATHMATCH)
            {
               deathMatch = "buildit2DeathMatch";
               multiplayerWorldID = "buildit2DM" + tableNumber;
            }
            else
            {
               deathMatch = "buildit2Coorporate";
               multiplayerWorldID = tableNumber + "";
            }
            break;
         case 3:
            if (Constants.DEATHMATCH)
            {
               deathMatch = "buildit3DeathMatch";
               multiplayerWorldID = "buildit3DM" + tableNumber;
            }
            else
            {
               deathMatch = "buildit3Coorporate";
               multiplayerWorldID = tableNumber + "";
            }
            break;
         case 100:
            if (Constants.DEATHMATCH)
            {
               deathMatch = "skyblockDeathMatch";
               multiplayerWorldID = "skyblockDM" + tableNumber;
            }
            else
            {
               deathMatch = "skyblockCoorporate";
               multiplayerWorldID = tableNumber + "";
            }
            break;
         default:
            if (Constants.DEATHMATCH)
            {
               deathMatch = "builditDeathMatch";
               multiplayerWorldID = "builditDM" + tableNumber;
            }
            else
            {
               deathMatch = "builditCoorporate";
               multiplayerWorldID = tableNumber + "";
            }
            break;
      }
      #endregion
      // Unity's connection count excludes the host, so maxPlayers 4 allows 3 connections. NAT
      // punchthrough is used only when the machine has no public address.
      Network.InitializeServer(maxPlayers - 1, port, !Network.HavePublicAddress());
      // Whether registration succeeded arrives later through OnMasterServerEvent.
      MasterServer.RegisterHost(multiplayerWorldID, playerName + "'s room", deathMatch);

   }

   /// <summary>
   /// Here the roles swap compared with CreateRoomGlobal. The gameType is the password key, so only
   /// an exact password lookup finds the room, and the comment carries the table key.
   /// </summary>
   public void CreateRoomLocal(string password, string playerName, int maxPlayers, int tableNumber)
   {
      CancelInvoke("CreateGlobalRoomCoopAfterDelay");
      string teamNumberd;
      #region curent table
      switch (Constants.BUILD_IT_VERSION)
      {
         case 1:
            if (Constants.DEATHMATCH)
               teamNumberd = "builditDM" + tableNumber;
            else
               teamNumberd = tableNumber + "";
            multiplayerWorldID = "buildit" + password;
            break;
         case 2:
            if (Constants.DEATHMATCH)
               teamNumberd = "buildit2DM" + tableNumber;
            else
               teamNumberd = tableNumber + "";
            multiplayerWorldID = "buildit2" + password;
            break;
         case 3:
            if (Constants.DEATHMATCH)
               teamNumberd = "buildit3DM" + tableNumber;
            else
               teamNumberd = tableNumber + "";
            multiplayerWorldID = "buildit3" + password;
            break;
         case 100:
            if (Constants.DEATHMATCH)
               teamNumberd = "skyblockDM" + tableNumber;
            else
               teamNumberd = tableNumber + "";
            multiplayerWorldID = "skyblock" + password;
            break;
         default:
            if (Constants.DEATHMATCH)
               teamNumberd = "builditDM" + tableNumber;
            else
               teamNumberd = tableNumber + "";
            multiplayerWorldID = "buildit" + password;
            break;
      }
      #endregion
      Network.InitializeServer(maxPlayers - 1, port, !Network.HavePublicAddress());
      MasterServer.RegisterHost(multiplayerWorldID, playerName + "'s room", teamNumberd);
   }

   public void CreateRoomSinglePlayer(string playerName, int tableNumber)
   {
      CancelInvoke("CreateGlobalRoomCoopAfterDelay");
      roomLocalDelayPassed = false;
      roomGlobalDelayPassed = false;
      string deathMatch = "buildit2SinglePlayer";
      switch (Constants.BUILD_IT_VERSION)
      {
         case 1:
            deathMatch = "buildit2SinglePlayer";
            multiplayerWorldID = "buildit2SP" + tableNumber;
            break;
         case 2:
            deathMatch = "buildit2SinglePlayer";
            multiplayerWorldID = "buildit2SP" + tableNumber;
            break;
         case 3:
            deathMatch = "buildit3SinglePlayer";
            multiplayerWorldID = "buildit3SP" + tableNumber;
            break;
         case 100:
            deathMatch = "skyblockSinglePlayer";
            multiplayerWorldID = "skyblockSP" + tableNumber;
            break;
      }
      // Allows a single connection besides the host.
      Network.InitializeServer(1, port, !Network.HavePublicAddress());
      MasterServer.RegisterHost(multiplayerWorldID, playerName + "'s room", deathMatch);
   }


  /// <summary>
  /// Must be set before a game level loads on a client, because OnLevelWasLoaded connects to this
  /// host.
  /// </summary>
  public void SetHostData(HostData hostData)
  {
    roomHostData = hostData;
  }

   void OnApplicationPause(bool paused)
   {
      // The disconnect leads into OnDisconnectedFromServer, which returns to scene 0.
      if(paused)
         Network.Disconnect();
   }

  void OnDisconnectedFromServer()
  {
     if (Helpers.GetShooter() != null)
     {
        // Saves the local shooter's kill total before the scene holding it is unloaded.
        PlayerPrefs.SetInt("allPlayerKills", Helpers.GetShooter().GetComponent<HealthAndDamage>().myAllKills);
     }
    // Destroy is deferred to the end of the frame, so the cleanup and the level load below still
    // run.
    Destroy(this.gameObject);
    if(gameManager != null)
    {
       SpleggGameManager spManager = GameObject.FindObjectOfType<SpleggGameManager>();
       if (spManager != null)
       {
          spManager.ClearTerrain();
       }
    }
    Constants.IS_GAME_FINISHED = false;
    Application.LoadLevel(0);
  }

   private void OnConnectedToServer()
   {
      // Looks up the object tagged "manager" when none was assigned, before telling it the join
      // has started.
      if (gameManager == null)
      {
         gameManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
	   if(gameManager == null)
         {
		
		Debug.Log("i dalje nema gameManagera");
        }
	  }
      gameManager.JustEnteredRoomOnJoin();
   }

  void OnPlayerDisconnected(NetworkPlayer networkPlayer)
  {
    gameManager.ShowWhoDisconnected(networkPlayer);
    // Drops the leaver's buffered RPCs and network-instantiated objects, so they are not replayed
    // to players who join later.
    Network.RemoveRPCs(networkPlayer);
    Network.DestroyPlayerObjects(networkPlayer);
  }

   void OnFailedToConnect(NetworkConnectionError error)
   {
      if (error == NetworkConnectionError.NATPunchthroughFailed)
      {
         Debug.Log( " NATPunchthroughFailed");
      }
      else
      {
         Debug.Log("nije NATPunchthroughFailed ali je failed to connect!!! ");

      }
      // Every failure reason is retried the same way, and TryToConnect caps the number of
      // attempts.
      TryToConnect();
   }

 void OnFailedToConnectToMasterServer(NetworkConnectionError info){
    Debug.Log("Could not connect to master server: " + info);
 }

  void OnMasterServerEvent(MasterServerEvent msEvent)
  {
     // Registration success needs no action. Any other event besides a host list, such as a failed
     // registration or host list request, makes a client try roomHostData again.
     if (msEvent == MasterServerEvent.RegistrationSucceeded)
     {

     }
    else if (msEvent == MasterServerEvent.HostListReceived)
    {
      ProcessHostList();
    }
    else
    {
       Debug.Log("OnMasterServerEvent failed to connect!!! ");
       TryToConnect();
    }
  }

  public bool DestroyCtrl()
  {
    Destroy(this.gameObject);
    Network.Disconnect();
    return true;
  }

   void TryToConnect()
   {
      // OnLevelWasLoaded resets the count to 0, so calls at 0 to 3 connect and increment it. The
      // fifth call sees 4 > 3 and gives up, so there are four attempts before returning to scene
      // 0.
      if (numberOfTries > 3)
      {
         OnDisconnectedFromServer();
      }
      else
      {
         Network.Connect(roomHostData);
         numberOfTries++;
      }
   }
   

 void OnLevelWasLoaded()
 {
   int levelNumber = GameObject.FindGameObjectWithTag("Gui").GetComponent<dfInputManager>().levelNumber;
   // A level number above 0 means a game level.
   if (levelNumber > 0)
    {
      
       // A null gameManager marks the first game level since this controller took over, so only
       // then does a client connect or a server initialise the game.
       if (gameManager == null)
       {
          GameObject objectManager = GameObject.FindGameObjectWithTag("manager");
          gameManager = objectManager.GetComponent<GameManager>();
          if (!Network.isServer)
          {
             numberOfTries = 0;
             TryToConnect();
          }
          else
          {
             gameManager.InitializeServer();
          }
       }
       GunDefinition.DefaultStats();


    }
  else if(dFGUIManager == null)
  {
    // Back at level 0 with no GUI manager assigned, this surviving controller is dropped.
    Destroy(this.gameObject);
  }
 }

 /// <summary>
 /// Makes two requests in turn: the device location, then the server list. If the first fails,
 /// Latitude and Longitude keep their default 0, and distances are measured from that point.
 /// </summary>
 IEnumerator GeoLocation()
 {
    WWW www = new WWW("http://geo.example:11148/api/location");
 yield return www;
    if (www.error == null)
    {
       try
       {
      List<object> locations = new List<object>();
      locations = GetStringForResponse(www.text).listFromJsonMiniJSON();
      // Each element is cast to a dictionary, and an element of another type throws into the
      // catch. If several entries arrive, the last one wins.
      foreach (Dictionary<string, object> location in locations)
      {
         Ip = location["Ip"] != null ? location["Ip"].ToString().Trim() : string.Empty;
         City = location["City"] != null ? location["City"].ToString().Trim() : string.Empty;
         // double.Parse throws on a missing value, and the catch only logs it.
         Longitude = double.Parse(location["Longitude"] != null ? location["Longitude"].ToString().Trim() : string.Empty);
         Latitude = double.Parse(location["Latitude"] != null ? location["Latitude"].ToString().Trim() : string.Empty);
      }

   }
      catch
    {
       Debug.Log("GeoLocation catch url error");
    }
   }
   else
   {
      Debug.Log("GeoLocation url error");
   }


    www = new WWW("http://geo.example:11148/api/servers");
    yield return www;

   if (www.error == null)
   {
      try
      {
      List<double> results = new List<double>();
      List<object> servers = new List<object>();
      servers = GetStringForResponse(www.text).listFromJsonMiniJSON();
      foreach (Dictionary<string, object> server in servers)
      {
         string serverName = server["Country"] != null ? server["Country"].ToString().Trim() : string.Empty;
         string serverIp = server["Ip"] != null ? server["Ip"].ToString().Trim() : string.Empty;
         string serverPort = server["Port"] != null ? server["Port"].ToString().Trim() : string.Empty;
         double serverLatitude = double.Parse(server["Latitude"] != null ? server["Latitude"].ToString().Trim() : string.Empty);
         double serverLongitude = double.Parse(server["Longitude"] != null ? server["Longitude"].ToString().Trim() : string.Empty);

         // Distance from the device to this server in kilometres.
         double result = distance(Latitude, Longitude, serverLatitude, serverLongitude, 'K');
         results.Add(result);

          // The server's address is stored in PlayerPrefs under its distance text, so the minimum
          // found later maps back to its address and port. For example, distance 120.5 stores the
          // keys "120.5" and "120.5port".
          PlayerPrefs.SetString(result.ToString(), serverIp);
          PlayerPrefs.SetString(result.ToString() + "port", serverPort);

      }

       double[] resultsToArray = results.ToArray();
       double closestServer = MinValue(resultsToArray);
       masterIpAddress = PlayerPrefs.GetString(closestServer.ToString());
       // Concatenating the double formats it the same way as ToString, so this key matches the one
       // stored above.
       port = int.Parse(PlayerPrefs.GetString(closestServer + "port"));
        // Removes every temporary key so later runs start from an empty set.
        for (int i = 0; i < resultsToArray.Length; i++)
        {
            if (PlayerPrefs.HasKey(resultsToArray[i].ToString()))
            {
                PlayerPrefs.DeleteKey(resultsToArray[i].ToString());
            }
            if (PlayerPrefs.HasKey(resultsToArray[i].ToString() + "port"))
            {
                PlayerPrefs.DeleteKey(resultsToArray[i].ToString() + "port");
            }
        }
       // An empty server list gives a minimum of 0, which has no stored key. int.Parse then
       // throws, and the catch keeps the previous address and port.
       Debug.Log("You will be connected to: " + masterIpAddress);

   }
   catch
   {
       Debug.Log("GeoLocation catch urlServers error");
   }
   }
   else
   {
       Debug.Log("GeoLocation urlServers error");
   }


 }

        /// <summary>
        /// Uses the spherical law of cosines to get the central angle in degrees. Each degree is 60
        /// nautical miles, and multiplying by 1.1515 gives statute miles. 'K' converts to
        /// kilometres, 'N' to nautical miles, and any other unit returns statute miles. For
        /// example, one degree of latitude gives 69.09 miles or 111.19 km.
        /// </summary>
        private double distance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            double theta = lon1 - lon2;
            double dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
            dist = Math.Acos(dist);
            dist = rad2deg(dist);
            dist = dist * 60 * 1.1515;
            if (unit == 'K')
            {
                dist = dist * 1.609344;
            }
            else if (unit == 'N')
            {
                dist = dist * 0.8684;
            }
            return (dist);
        }

        private double deg2rad(double deg)
        {
            return (deg * Mathf.PI / 180.0);
        }

        private double rad2deg(double rad)
        {
            return (rad / Mathf.PI * 180.0);
        }
        /// <summary>
        /// A linear scan for the smallest value; an empty array returns 0.
        /// </summary>
        private double MinValue(double[] values)
        {
            if (values.Length <= 0)
            {
                return 0;
            }
            double minimum = values[0];

            // In the loop, the sorter is indexed at subscript 1,
            // not 0 ... It is 1...2...3 and so on, so it omits 0.
            for (int i = 1; i < values.Length; i++)
            {
                if (minimum > values[i])
                {
                    minimum = values[i];
                }
            }
            return minimum;
        }
   
/// <summary>
/// A blocking variant of the location request that reads the loaded document's InnerXml. Only
/// failures while parsing reach the catch, which switches MasterServer and NAT to a backup host.
/// </summary>
private void GetLocation()
 {
   List<object> locations = new List<object>();
   XmlDocument myXml = new XmlDocument();
   myXml.Load("http://geo.example:11148/api/location");
   try
   {
   locations = GetStringForResponse(myXml.InnerXml).listFromJsonMiniJSON();
      foreach (Dictionary<string, object> location in locations)
      {
       Ip = location["Ip"] != null ? location["Ip"].ToString().Trim() : string.Empty;
       City = location["City"] != null ? location["City"].ToString().Trim() : string.Empty;
         Longitude = double.Parse(location["Longitude"] != null ? location["Longitude"].ToString().Trim() : string.Empty);
         Latitude = double.Parse(location["Latitude"] != null ? location["Latitude"].ToString().Trim() : string.Empty);

      }
   }
   catch 
   { 
      port = 23466;
      masterIpAddress = "master-backup.example";
      MasterServer.ipAddress = masterIpAddress;
      MasterServer.port = port;
      Network.natFacilitatorIP = masterIpAddress;
      Network.natFacilitatorPort = 50005;
   }

 }   

   #region ws responses for http calls

/// <summary>
/// Responses wrap the JSON text in an XML element named "string", and this returns the inner text
/// of the first such element. Empty text comes back unchanged.
/// </summary>
private string GetStringForResponse(string text)
{
   if(text != string.Empty)
   {
      XmlDocument xmlDoc = new XmlDocument();
      // A null resolver stops external DTDs and entities from being fetched while the text is
      // parsed.
      xmlDoc.XmlResolver = null;
   xmlDoc.LoadXml(text);
   // If there is no "string" element, the indexer yields null and a NullReferenceException reaches
   // the caller's catch.
   return xmlDoc.GetElementsByTagName("string")[0].InnerText;
   }
   return text;
  }
 #endregion

}
