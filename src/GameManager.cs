/*
 * Runs the match flow for one client of a block-building multiplayer game in Unity. It joins a
 * server through a PlayerDatabase found by the "ServerCore" tag and spawns the local player
 * prefab, over the network or locally in single player. It shows the team, score and game-over
 * panels, runs a day/night cycle through coroutines, and drives the block palette. Shared state
 * lives in the static Constants (TEAM_PLAYER, DEATHMATCH, IS_GAME_FINISHED) and in Helpers.
 * pDatabase must be resolved by JustEnteredRoomOnJoin, InitializeServer or SetDMPanel before the
 * methods that use it directly. SetupMultiplayerGame or SetupDMGame must run before anything that
 * uses animController, fpsControl or playerMotor.
 */
using System.Collections;
using System.Collections.Generic; 
using System;
using System.Xml;
using System.Linq; 
using UnityEngine;
using MiniJSON;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Found lazily with FindObjectOfType wherever it is needed; SkyReset instead looks for it on
	/// this same GameObject.
	/// </summary>
	private SpleggGameManager spleggManager;
	private bool guessedWord;
	/// <summary>
	/// Compared with a leaving player's network number in ShowWhoDisconnected to decide whether the
	/// countdown restarts.
	/// </summary>
	private int animatorID;
	/// <summary>
	/// Backing field for IsAnimator, whose setter also switches between the animator and audience
	/// HUD panels.
	/// </summary>
	private bool isAnimator;    
    
	public GameObject hud;
	public GameObject pnlOptions;
	public dfPanel pnlMenuOptions;
	/// <summary>
	/// The local player's row in the team lists or the deathmatch list, set by SetTeamMembers and
	/// AddPlayerToDeathMatch. The AddPlayerTo*Team methods and ClearTeamPanel move or remove this
	/// row.
	/// </summary>
	dfControl player;
   	
	/// <summary>
	/// Overwritten from PlayerPrefs "SPlayer" on every read of IsSinglePlayer, so an inspector
	/// value does not last past the first read.
	/// </summary>
	public bool isSinglePlayer;
	public dfSprite sprtCross;
	/// <summary>
	/// Set true when a countdown or a match starts and false when a match stops; GameCanStartInTen
	/// and RestartDMGame both raise it.
	/// </summary>
	public bool timerRunning;
	private bool stopped;
	public dfLabel lblTimer;
	private bool canStartCountdown;
	public dfLabel lblSpleggersLeft;
	private int spleggersLeft;
	public dfLabel lblWhoJoined;
	public dfLabel lblInfo;
	private bool loggedIn;

	public dfTweenPlayableBase flash;
	public dfTweenPlayableBase iDied;
	public dfTweenPlayableBase iReincarnate;
	public dfPanel pnlLoading;
	[HideInInspector]public bool paused;
	bool canRelease;
    [HideInInspector]public bool inChat;

	//okvir za igranje:
	public dfPanel pnlJoystick;
	public dfButton btnMenu;
	public dfLabel lblControls;

	//okvir za izbor tima
	public GameObject pnlTeam;
	/// <summary>
	/// Rebuilt by SetTeamMembers from the player database; rows are clones of playerInTeam.
	/// </summary>
	public dfScrollPanel spnlNeutralTeam, spnlRedTeam, spnlBlueTeam;

	//okvir za score
	public dfScrollPanel spnlDeathMatch;

	public dfScrollPanel spnlPoints;

	public dfScrollPanel spnlScoreRed, spnlScoreBlue;
	public dfScrollbar barRed, barBlue, barDM;

	public GameObject lblPName;

	public ScrollerGuns acrollerGuns;

	//for warning popup 
	public dfLabel lblWarningText;
	public dfLabel lblWarningTitle;
	public dfPanel pnlWarning;
	public dfSlicedSprite giftSprite;
	public dfTweenPlayableBase tweenWarning;

	//global notification
	public dfPanel pnlGlobalNotification;
	public dfLabel lblGNotificationText;
	public dfTweenPlayableBase tweenGNotification;

	//game over panel
	public dfPanel pnlGameOver;
	public dfLabel lblWinnerSplegger;

	//DM
	public GameObject pnlDeathMatch;
	public GameObject lblPNameDM;
	/// <summary>
	/// Template row that SetTeamMembers clones once per player; its width is adjusted to the panel
	/// being cleared.
	/// </summary>
	public dfPanel playerInTeam;
	public dfButton bntJoinDMGame;
	public dfButton bntRestartDMGame;
	public dfButton btnResumeGame;
	public dfTextureSprite txtSpriteBackground;
	public dfLabel lblScoreTitle;
	public dfButton btnBack;

	// instant features buttons
	public dfButton btnKramp;
	public dfButton btnJump;

	//prodavnica 
	public dfPanel pnlShop;

	//hude panel 
	public dfPanel pnlHud, pnlForAnimator, pnlForAudience;

	//nove instance
	public dfPanel pnlDeadManChoice;
	public dfLabel lblItemName;  

	//siroke instance
	private bool Connected;
	/// <summary>
	/// The local player's instance, created by SetupMultiplayerGame or SetupDMGame and also
	/// registered through Helpers.SetShooter.
	/// </summary>
	private GameObject shooter;
	private GameObject deadPlayer;




	//unicistavanje kockica
	public dfScrollPanel sPnlCubeColors;
	public dfButton btnBlocks;
	public GameObject btnCubeColor;
	public bool canPutBrickDown;

	//komponente prvog lika
	private CharacterMotorCS playerMotor;
	private FPSInputControl fpsControl;
	private CameraAudio audioCamera;
	[HideInInspector]public BombPool bombPool ;

	//pozicije spawna timova
	public Transform redSpawns;
	public Transform blueSpawns;
	/// <summary>
	/// Fixed position the player is moved to at the end of setup whenever IsAnimator is true,
	/// overriding the random team spawn.
	/// </summary>
	private Vector3 spawnTerenPosition= new Vector3(8f,2.3f,9f);

	//touch postavke
	public dfTouchJoystick joystick;

	//radar postavke
	public RadarMain radarMain;

	/// <summary>
	/// Pool of progress bars; EnableProgresBar hands out the first inactive one.
	/// </summary>
	public GameObject[]bars;

	private bool canIGuessWord = true;
	/// <summary>
	/// -1 means nothing is selected, 0 means delete mode, and a positive value is a cube colour id
	/// from the palette.
	/// </summary>
	private int selectedBlock = -1;  
	/// <summary>
	/// Last positive colour id; Kramp and BlocksFromHud restore it when leaving delete mode or
	/// closing the palette.
	/// </summary>
	private int currentColor = -1;
	private float levelTimer = 10f;

	private string playerName = string.Empty;

	private bool guiHudActivated = true;
	private int maxHealth = 100;
	private int myHealth = 100;
	private string colorChatName = "#FFF";

	private Camera mainCamera;
	public CameraOptions camOptions;


	private AnimationController animController;

	//delovi za animaciju sunca i meseca
	public Material[] decal8Materials;
	private bool day = true;
	private bool sunrise = true;
	public GameObject mesec;
	public GameObject noc;
	public GameObject nocPloca;
	public GameObject dan;
	public GameObject danPloca;
	private SpinAround sAround;

	//skripta za server
	private PlayerDatabase pDatabase;


	public int MaxHealth {
		get { 
			return maxHealth;
		}
	}
    
	/// <summary>
	/// The setter clamps into [0, maxHealth]: setting 130 stores 100, and setting -5 stores 0.
	/// </summary>
	public int Health {
		get { 
			return myHealth; 
		}
		set { 
			myHealth = Mathf.Max (0, Mathf.Min (maxHealth, value));
		}
	}

	public void SetMaxHealth ()
	{
		myHealth = maxHealth;
	}

	/// <summary>
	/// Stored on the radar's target rather than in a field of this class, so assigning the player
	/// also makes the radar follow it.
	/// </summary>
	public GameObject Player {  
		get {return radarMain.target;}
		set {radarMain.target = value;}
	}

	/// <summary>
	/// Reads false and ignores writes until a player has been spawned and playerMotor assigned.
	/// </summary>
	public bool Jump {
		get {
			return playerMotor != null ? playerMotor.inputJump : false;
		}
		set {
			if (playerMotor) {
				playerMotor.inputJump = value;
			} 
		}
	}

	/// <summary>
	/// Keeps exactly one of pnlForAnimator and pnlForAudience visible, according to the new value.
	/// </summary>
	public bool IsAnimator {
		get{return isAnimator;}
		set{
			isAnimator =value;
			if (isAnimator) {
				pnlForAudience.IsVisible=false;
				pnlForAnimator.IsVisible=true;
			}
			else {
				pnlForAnimator.IsVisible=false;
				pnlForAudience.IsVisible=true;
			}
		}
	}

	public Camera MainCamera {
		get{return mainCamera;}
		set{mainCamera =value;}
	}

	public CameraAudio CameraAudio {
		get{ return audioCamera; }
		set{ audioCamera = value; }
	}

	public GameObject Hud {
		get{ return hud; }
		set{ hud = value; }
	}
	/// <summary>
	/// The label shows the value rounded with Mathf.RoundToInt: 9.6 shows "Time: 10", and 10.5 also
	/// shows "Time: 10" because halves round to the even integer.
	/// </summary>
	public float LevelTimer {
		get { return levelTimer; }
		set { 
			levelTimer = value;
			lblTimer.Text = string.Format ("Time: {0}", Mathf.RoundToInt (levelTimer));
		}
	}

	/// <summary>
	/// Refreshes the text but also hides the label on every assignment.
	/// </summary>
	public int SpleggersLeft {
		get { return spleggersLeft; }
		set {
			lblSpleggersLeft.IsVisible = false;
			spleggersLeft = value;
			lblSpleggersLeft.Text = "Spleggers Left: " + spleggersLeft.ToString ();
		}
	}

	/// <summary>
	/// The getter re-reads PlayerPrefs "LoggedIn" each time, so a value written through the setter
	/// is replaced on the next read; only a stored 1 counts as logged in.
	/// </summary>
	private bool LoggedIn {
	    get{

	        if(PlayerPrefs.GetInt("LoggedIn") == 1)
	        {
	            loggedIn = true;
	        }
	        else
	        {
	           loggedIn = false;
	        }
	        
	        return 	loggedIn; 
		}

		set{ loggedIn = value; }
	}

	/// <summary>
	/// Like LoggedIn, the getter re-reads PlayerPrefs "SPlayer" and only 1 means single player.
	/// </summary>
	public bool IsSinglePlayer
	{
		get
		{
			if(PlayerPrefs.GetInt("SPlayer")== 1)
			{
				isSinglePlayer = true;
			}
			else
			{
				isSinglePlayer = false;
			}
			return isSinglePlayer;
		}
		set
		{
			isSinglePlayer = value;
			
		}
	}


	
	/// <summary>
	/// Finds the SpinAround used by the day/night swap and reads the saved player name. It hides
	/// the options and the HUD until a game is joined or set up.
	/// </summary>
	private void Awake()
	{
		sAround =   FindObjectOfType(typeof(SpinAround)) as SpinAround;
		CheckIfItIsPC();
		playerName = PlayerPrefs.GetString ("playerName");
		pnlOptions.SetActive (false);
		hud.SetActive (false);
	}



	/// <summary>
	/// Starts every material at full daytime brightness 2 before the cycle begins. DayLight is
	/// started by name, so it can be stopped by name.
	/// </summary>
	void Start ()
	{

		for (int i = 0; i < decal8Materials.Length; i++) {
			decal8Materials [i].SetFloat ("_Brightness", 2f);
		}
		StartCoroutine ("DayLight");
		sprtCross.IsVisible = false;

	}

	/// <summary>
	/// Each assignment launches a new StartDayNight transition toward the value just set.
	/// </summary>
	public bool Sunrise {
		get { return sunrise; }
		set { 
			sunrise = value;
			StopCoroutine ("StartDayNight");
			StartCoroutine (StartDayNight (value));
		}
	}

	public bool Day {
		get { return day; }
		set { 
			day = value;
		}
	}



	/// <summary>
	/// Every 60 seconds flips Sunrise, which starts the next transition, so day and night alternate
	/// for as long as this object runs.
	/// </summary>
	IEnumerator DayLight ()
	{
		while (true) {
			yield return new WaitForSeconds(60f);
			if (Sunrise) {
				Sunrise = false;
			} else {
				Sunrise = true;
			}
		}
	}

	/// <summary>
	/// Sunrise raises brightness from 0.6 in steps of 0.2, waiting 5 s after each step, until it
	/// reaches at least 2. It then shows the day objects, loads the "Mesec/sunce" material and
	/// makes SpinAround rotate forward. Sunset lowers brightness from 2 in 0.2 steps with 10 s
	/// waits and mirrors the swap with "Mesec/mesec".
	/// </summary>
	IEnumerator StartDayNight (bool sunrise)
	{
		if (sunrise) {
			float brightness = 0.6f;
			while (brightness < 2f) {
				brightness += 0.2f;
				for (int i = 0; i < decal8Materials.Length; i++) {
					decal8Materials [i].SetFloat ("_Brightness", brightness);
				} 
				yield return new WaitForSeconds(5f);
			}
			Day = true;
			Debug.Log ("Dan je");
			noc.SetActive (false);
			nocPloca.SetActive (false);
			dan.SetActive (true);
			danPloca.SetActive (true);
			mesec.renderer.material = Resources.Load ("Mesec/sunce",typeof(Material)) as Material;
			sAround.rotateForward = true;
		} else {
			float brightness = 2f;
			while (brightness > 0.6f) {
				brightness -= 0.2f;
				for (int i = 0; i < decal8Materials.Length; i++) {
					decal8Materials [i].SetFloat ("_Brightness", brightness);
				}
				yield return new WaitForSeconds(10f);
			}
			Day = false;
			Debug.Log ("Noc je");
			dan.SetActive (false);
			danPloca.SetActive (false);
			noc.SetActive (true);
			nocPloca.SetActive (true);
			mesec.renderer.material = Resources.Load ("Mesec/mesec",typeof(Material)) as Material;
			sAround.rotateForward = false;
		}
	}


	/// <summary>
	/// Every frame re-enables FollowObject on all objects tagged "ProgressBar", so bars activated
	/// later also start tracking. Each tagged object must carry a FollowObject.
	/// </summary>
	void Update(){
		GameObject[] children = GameObject.FindGameObjectsWithTag("ProgressBar");
		foreach (GameObject child in children) {
			child.GetComponent<FollowObject>().enabled = true ;
		}
	}

	public bool GuiHudActivated {
		get {
			return guiHudActivated; 
		}
	}


	/// <summary>
	/// Unity legacy networking message; it only logs the error.
	/// </summary>
	void OnFailedToConnect (NetworkConnectionError error)
    {
        Debug.Log ("Could not connect to server: " + error);
	}
    
	void OnConnectedToServer ()
	{	
		Connected = true;
	}

	void OnDisconnectedFromServer (){
		Connected = false;
	}

	
	/// <summary>
	/// Registers this client with the server: ensures the splegg manager exists and runs its join
	/// check, then resolves pDatabase. It sends the name, team and saved skin, and finally
	/// refreshes the alive-player count from the database.
	/// </summary>
	public void JustEnteredRoomOnJoin ()
	{
		if(spleggManager == null) {
			spleggManager = FindObjectOfType<SpleggGameManager> ();
		}

		Debug.Log("usao u JustEnteredRoomOnJoin");

		spleggManager.OnJoinCheck();

		int skinID=PlayerPrefs.GetInt("AvatarSkin");

		if(pDatabase == null) {
			pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
			if(pDatabase == null)
			{
				Debug.Log("JustEnteredRoomOnJoin jos nema pdatabase");
			}
		}

		pDatabase.TellServerIJoined(this,playerName,Constants.TEAM_PLAYER,skinID);
		SpleggersLeft = pDatabase.GetAlivePlayers ();
	}

	
	// server acknowledge that I am trying to join ...
	public void ServerAllowedJoin (NetworkPlayer netPlayer)
	{

		// The acknowledgement is compared with this client's own NetworkPlayer, so other clients
		// receiving it do nothing. The team panel opens unless the mode is deathmatch.
		if (netPlayer == Network.player) {
			if(!Constants.DEATHMATCH)	OpenTeamPanel ();
			else{
				OpenDeathMatchPanel();
			}
		}
	}

	// back to select screen	
	public void BackToMainMenu ()
	{	
		// The loading panel is brought to the front so it covers everything while the terrain is
		// cleared and the connection is closed.
		pnlHud.IsVisible = false;
		pnlDeadManChoice.IsVisible=false;
		pnlLoading.IsVisible = true;
		pnlLoading.BringToFront ();

		if (spleggManager == null) {
			spleggManager = FindObjectOfType<SpleggGameManager> ();
		}
		if(spleggManager !=null)
		{
			spleggManager.ClearTerrain ();
			// Movement sync on the local player is turned off before disconnecting.
			if (shooter != null) {
				shooter.GetComponent<MovementUpdate>().enabled = false;
			}
		}

		Network.Disconnect ();
	}

	// back to arena when game is just restarting
	public void BackToArena ()
	{

		//za custom menje
		Constants.level_Number = 0;
		// vreme otkucava 10s do pocetka igre
		GameCanStartInTen();

		//vraca model na svoje mesto 
		if (animController != null) {
			animController.UnhideAvatar ();
		}

		// brise teren
		if (spleggManager == null) {
			spleggManager = FindObjectOfType<SpleggGameManager> ();
		}
		if (spleggManager != null) {
			spleggManager.ClearTerrain ();
		}


		CheckIfItIsPC ();
		
	}


	

	/// <summary>
	/// Loads the player prefab from Resources and creates it with Network.Instantiate in group 1 at
	/// a team spawn point, so every peer gets a copy. It then wires camera, health, animation,
	/// skins, radar and input for the local copy.
	/// </summary>
	public void SetupMultiplayerGame ()
	{
		shooter = (GameObject)Resources.Load ("Multiplayer/Player",typeof(GameObject));
		shooter =(GameObject)Network.Instantiate(shooter,GetSpawnPosition(),Quaternion.identity,1);
		//layer za ray cast
		shooter.layer = 2;
        
		Helpers.SetShooter (shooter);

		GameObject mainCameraObject = shooter.transform.FindChild ("Main Camera").gameObject;
		Helpers.SetMainCameraGO( mainCameraObject );
        
		HealthAndDamage healthAndDamage = shooter.GetComponent<HealthAndDamage> ();
		animController = shooter.GetComponent<AnimationController> ();
		healthAndDamage.SetTeam (Constants.TEAM_PLAYER);
		Helpers.WeaponPoz = animController.weaponPosFPS;
		// The third-person avatar is hidden and only the FPS avatar is seen locally; both still
		// get the saved skin below.
		animController.avatar.SetActive (false);

		SetSkinOfAvatarFPS (animController.avatarFPS, PlayerPrefs.GetInt ("AvatarSkin"));
		SetSkinOfSpecificAvatar (animController.avatar, PlayerPrefs.GetInt ("AvatarSkin"));



		//deli se na radarMain.target;
		Player = shooter;


		Helpers.SetMainCamera (mainCameraObject.camera);
		MainCamera = mainCameraObject.camera;
		
		mainCameraObject.camera.fieldOfView = 40;

		audioCamera = MainCamera.GetComponent<CameraAudio> ();
		playerMotor = shooter.GetComponent<CharacterMotorCS> ();
		fpsControl = shooter.GetComponent<FPSInputControl> ();
		// The radar marker on the player's own object is disabled so the radar does not mark the
		// local player.
		shooter.GetComponent<RadarMarker> ().enabled = false;
		healthAndDamage.GameManager = this;
		animController = shooter.GetComponent<AnimationController> ();
		audioCamera.SetMusicFromAnimControler (Constants.level_Number);

		shooter.SetActive(true);
		acrollerGuns.enabled = true;
		
		GameObject[] children = GameObject.FindGameObjectsWithTag("ProgressBar");
		foreach (GameObject child in children) {
			child.GetComponent<FollowObject>().enabled = true ;
		}
		
		
		// IsAnimator being true moves the player from the random team spawn to the fixed
		// spawnTerenPosition.
		if(IsAnimator){
			shooter.transform.position = spawnTerenPosition;
		}
		
	}

	/// <summary>
	/// Same wiring as SetupMultiplayerGame, but in single player the prefab is created with plain
	/// Instantiate. Because IsAnimator is forced true, the player always ends at
	/// spawnTerenPosition.
	/// </summary>
	public void SetupDMGame ()
	{
		if (IsSinglePlayer) {
			shooter = (GameObject)Resources.Load ("Multiplayer/Player",typeof(GameObject));
			shooter = (GameObject)Instantiate(shooter,GetSpawnPosition(),Quaternion.identity);
		}
		else {
			shooter = (GameObject)Resources.Load ("Multiplayer/Player",typeof(GameObject));
			shooter = (GameObject)Network.Instantiate(shooter,GetSpawnPosition(),Quaternion.identity,1);
		}
		//layer za ray cast
		shooter.layer = 2;
        
		Helpers.SetShooter (shooter);

		GameObject mainCameraObject = shooter.transform.FindChild ("Main Camera").gameObject;
		Helpers.SetMainCameraGO(mainCameraObject );
        
		HealthAndDamage healthAndDamage = shooter.GetComponent<HealthAndDamage> ();
		animController = shooter.GetComponent<AnimationController> ();
		healthAndDamage.SetTeam (Constants.TEAM_PLAYER);
		Helpers.WeaponPoz = animController.weaponPosFPS;
		animController.avatar.SetActive (false);

		SetSkinOfAvatarFPS (animController.avatarFPS, PlayerPrefs.GetInt ("AvatarSkin"));
		SetSkinOfSpecificAvatar (animController.avatar, PlayerPrefs.GetInt ("AvatarSkin"));



		//deli se na radarMain.target;
		Player = shooter;


		Helpers.SetMainCamera (mainCameraObject.camera);
		mainCameraObject.camera.fieldOfView = 40;
		MainCamera = mainCameraObject.camera;

		audioCamera = MainCamera.GetComponent<CameraAudio> ();
		playerMotor = shooter.GetComponent<CharacterMotorCS> ();
		fpsControl = shooter.GetComponent<FPSInputControl> ();
		shooter.GetComponent<RadarMarker> ().enabled = false;
		healthAndDamage.GameManager = this;
		animController = shooter.GetComponent<AnimationController> ();
		audioCamera.SetMusicFromAnimControler (Constants.level_Number);

		shooter.SetActive(true);
		acrollerGuns.enabled = true;
		IsAnimator = true;
		// With no server round trip in single player, this shows the HUD, hides loading and starts
		// the timer directly.
		if (IsSinglePlayer) {
			pnlLoading.IsVisible = false;
			pnlOptions.SetActive (true);
			Hud.SetActive(true);
			timerRunning = true;
		}

		
		GameObject[] children = GameObject.FindGameObjectsWithTag("ProgressBar");
		foreach (GameObject child in children) {
			child.GetComponent<FollowObject>().enabled = true ;
		}
		
		
		if(IsAnimator){
			shooter.transform.position = spawnTerenPosition;
		}
		
	}

	/// <summary>
	/// Expects a child named "Avatar_FPS" carrying a SkinnedMeshRenderer; the material comes from
	/// GetAvatarMaterial.
	/// </summary>
	public void SetSkinOfAvatarFPS (GameObject avatarFPS, int skinID)
	{
		avatarFPS.transform.FindChild("Avatar_FPS").GetComponent<SkinnedMeshRenderer>().material = GetAvatarMaterial (skinID);
	}

	

	public void SetSkinOfSpecificAvatar (GameObject avatar, int skinID)
	{
		avatar.transform.FindChild("avatar").GetComponent<SkinnedMeshRenderer>().material = GetAvatarMaterial (skinID);
	}


	/// <summary>
	/// Maps a skin id to a material under Resources/AvatarSkins: -1 gives the hit skin, 0 to 14
	/// give skin0 to skin14, and any other id gives skin0 (20 gives skin0).
	/// </summary>
	private Material GetAvatarMaterial (int skinID)
	{
		Material material;
		switch (skinID) {
		case -1:
			material = Resources.Load ("AvatarSkins/skinHited",typeof(Material)) as Material;
			break;
		case 0:
			material = Resources.Load("AvatarSkins/skin0",typeof(Material)) as Material;
			break;
		case 1:
			material = Resources.Load("AvatarSkins/skin1",typeof(Material)) as Material;
			break;
		case 2:
			material = Resources.Load("AvatarSkins/skin2",typeof(Material)) as Material;
			break;
		case 3:
			material = Resources.Load("AvatarSkins/skin3",typeof(Material)) as Material;
			break;
		case 4:
			material = Resources.Load("AvatarSkins/skin4",typeof(Material)) as Material;
			break;
		case 5:
			material = Resources.Load("AvatarSkins/skin5",typeof(Material)) as Material;
			break;
		case 6:
			material = Resources.Load("AvatarSkins/skin6",typeof(Material)) as Material;
			break;
		case 7:
			material = Resources.Load("AvatarSkins/skin7",typeof(Material)) as Material;
			break;
		case 8:
			material = Resources.Load("AvatarSkins/skin8",typeof(Material)) as Material;
			break;
		case 9:
			material = Resources.Load("AvatarSkins/skin9",typeof(Material)) as Material;
			break;
		case 10:
			material = Resources.Load("AvatarSkins/skin10",typeof(Material)) as Material;
			break;
		case 11:
			material = Resources.Load("AvatarSkins/skin11",typeof(Material)) as Material;
			break;
		case 12:
			material = Resources.Load("AvatarSkins/skin12",typeof(Material)) as Material;
			break;
		case 13:
			material = Resources.Load("AvatarSkins/skin13",typeof(Material)) as Material;
			break;
		case 14:
			material = Resources.Load ("AvatarSkins/skin14",typeof(Material)) as Material;
			break;
		default:
			material = Resources.Load ("AvatarSkins/skin0",typeof(Material)) as Material;
			break;
		}
		return material;
	}

	/// <summary>
	/// Team 1 picks a random red spawn child and team 2 a random blue one. Any other team draws an
	/// index for both and uses red when Random.value exceeds 0.5, otherwise blue. Random.Range with
	/// ints excludes its maximum, so the index is always below childCount; each container needs at
	/// least one child.
	/// </summary>
	public Vector3 GetSpawnPosition ()
	{
		Vector3 randomSpawnPos;
		switch (Constants.TEAM_PLAYER) {
		case 1:
			int i;
			i = UnityEngine.Random.Range(0,redSpawns.childCount);
			randomSpawnPos = redSpawns.GetChild(i).position;
			break;
		case 2:
			int j;
			j = UnityEngine.Random.Range(0,blueSpawns.childCount);
			randomSpawnPos = blueSpawns.GetChild(j).position;
			break;
		default:
			int k,n;
			k = UnityEngine.Random.Range(0,blueSpawns.childCount);
			n = UnityEngine.Random.Range(0,redSpawns.childCount);
			if (UnityEngine.Random.value > 0.5) {
				randomSpawnPos = redSpawns.GetChild(n).position;
			} else {
				randomSpawnPos = blueSpawns.GetChild(k).position;
			}
			break;
		} 
		return randomSpawnPos;
	}






	/// <summary>
	/// Hides the HUD and puts the continue-or-leave panel in front. It updates this client's alive
	/// count itself, since RPCMode.Others does not run the RPC on the sender.
	/// </summary>
	public void IamDead ()
	{
		pnlHud.IsVisible = false;

		//da se otvori panel gde biras igrati dalje ili da izadjes iz igre.
		pnlDeadManChoice.BringToFront ();
		pnlDeadManChoice.IsVisible = true; 

		SpleggersLeft = pDatabase.GetAlivePlayers ();

		networkView.RPC ("SendTheOtherPlayersIamDead", RPCMode.Others, new object[] { });
	}
 
	/// <summary>
	/// Runs on the other clients so they refresh their Spleggers Left count from the database.
	/// </summary>
	[RPC]
	public void SendTheOtherPlayersIamDead ()
	{
		SpleggersLeft = pDatabase.GetAlivePlayers ();
	}
 
	/// <summary>
	/// Every 0.01 s lowers the camera's field of view by one degree while it is at least 0.5. The
	/// loop never ends by itself, so it lasts until the coroutine is stopped or the object is
	/// disabled.
	/// </summary>
	private IEnumerator ZoomInCameraBlack (Camera cam)
	{
		while (true) {
			if (cam.camera.fieldOfView >= 0.5f) {
				cam.camera.fieldOfView--;
			}
			yield return new WaitForSeconds(.01f);
		}

	}
	

	/// <summary>
	/// Resolves pDatabase if needed and hands this manager to it to start the server side.
	/// </summary>
	public void InitializeServer ()
	{
		if(pDatabase == null) {
			pDatabase = GameObject.FindGameObjectWithTag("ServerCore").GetComponent<PlayerDatabase>();
		}
		pDatabase.InitializeMeAsServer(this);

	}
  
	// tim panel
	public void OpenTeamPanel ()
	{
		pnlLoading.IsVisible = false;
		pnlTeam.GetComponent<dfPanel> ().IsVisible = true;

		SetTeamMembers ();
	}

	/// <summary>
	/// Joining requires team 1 or 2; the neutral team 0 only shows the warning. After spawning, the
	/// deathmatch panel opens instead of going straight to play, and the HUD stays off if the game
	/// has already finished.
	/// </summary>
	public void JoinGame ()
	{
		if (Constants.TEAM_PLAYER > 0) {
			pnlWarning.IsVisible = false;
			pnlTeam.GetComponent<dfPanel> ().IsVisible = false;
			SetupMultiplayerGame ();

			if (Constants.IS_GAME_FINISHED) {

				Hud.SetActive (false);
			}
			OpenDeathMatchPanel ();
			pnlOptions.SetActive (true);


		} else {
			Notification ("You need to choose Team!");
		}
	}

	/// <summary>
	/// Only the exact team warning text gets the "Warning" title; every other message is shown as a
	/// congratulation with the gift sprite visible.
	/// </summary>
	public void Notification (string message)
	{
		pnlWarning.IsVisible = true;
		if (message == "You need to choose Team!") {
	
			lblWarningTitle.Text = "Warning";
			giftSprite.IsVisible = false;
			lblWarningText.Text = message;
		
		} else {
		
			lblWarningTitle.Text = "Congratulations";
			giftSprite.IsVisible = true;
			lblWarningText.Text = message;
	
		}

		tweenWarning.Play ();

	}

	public void NotificationVisibility ()
	{
		pnlWarning.IsVisible = false;
	}

	public void GlobalNotification (string message)
	{
		pnlGlobalNotification.IsVisible = true;
		lblGNotificationText.Text = message;
		tweenGNotification.Play ();
	}

	public void GlobalNotificationVisibility ()
	{
		pnlGlobalNotification.IsVisible = false;
	}

	/// <summary>
	/// If the player has spawned, it returns from the options view. If not, a neutral player is
	/// joined first: deathmatch goes through JoinDMGame, otherwise the player is put on red (1) and
	/// sent through JoinGame. It then shows the finished-game panel with the join and restart
	/// buttons hidden.
	/// </summary>
	public void StopGameOnEnter ()
	{
		pnlDeadManChoice.IsVisible = false;

		if (Helpers.GetShooter () != null) {
			animController.ReturnFromOptions ();
		} else if (Constants.TEAM_PLAYER == 0) {
			if (Constants.DEATHMATCH) {
				JoinDMGame ();
			} else {
				Constants.TEAM_PLAYER = 1;
				JoinGame ();
			}
		}
		OpenDeathMatchPanel ();
		bntJoinDMGame.IsVisible = false;
		bntRestartDMGame.IsVisible = false;
		lblWinnerSplegger.Text = "The game is finished, please wait for restart";
	}

	/// <summary>
	/// Marks the game finished and makes sure the player exists in the same way as StopGameOnEnter.
	/// It then calls RestartDMGame, which clears IS_GAME_FINISHED again at its end.
	/// </summary>
	private void StopGame ()
	{
		Constants.IS_GAME_FINISHED = true; 
		pnlShop.IsVisible = false;

		if (Helpers.GetShooter () != null) {
			animController.ReturnFromOptions ();
		} else if (Constants.TEAM_PLAYER == 0) {
			if (Constants.DEATHMATCH) {
				JoinDMGame ();
			} else {
				Constants.TEAM_PLAYER = 1;
				JoinGame ();
			}
		}
		timerRunning = false;
		bntJoinDMGame.IsVisible = false;
		RestartDMGame ();
	}

	/// <summary>
	/// Network version of the stop: closes menu and shop, shows the HUD, ensures the player exists
	/// and shows the end panel without restarting.
	/// </summary>
	[RPC]
	private void StopGameOverNetwork ()
	{
		Constants.IS_GAME_FINISHED = true; 
		pnlMenuOptions.IsVisible = false;
		pnlShop.IsVisible = false;
		pnlHud.IsVisible = true;
		pnlDeadManChoice.IsVisible=false;
		

		if (Helpers.GetShooter () != null) {
			animController.ReturnFromOptions ();
		} else if (Constants.TEAM_PLAYER == 0) {
			if (Constants.DEATHMATCH) {
				JoinDMGame ();
			} else {
				Constants.TEAM_PLAYER = 1;
				JoinGame ();
			}
		}
		OpenDeathMatchPanel ();
		timerRunning = false;
		bntJoinDMGame.IsVisible = false;
		bntRestartDMGame.IsVisible = false;
	}

	/// <summary>
	/// Opacity is zeroed along with visibility; RestartDMGame sets it back to 100.
	/// </summary>
	public void CloseGameOver ()
	{
		pnlGameOver.Opacity = 0;
		pnlGameOver.IsVisible = false;
		pnlDeathMatch.SetActive (true);
		pnlDeathMatch.GetComponent<dfPanel> ().IsVisible = true;
	}

	/// <summary>
	/// Needs pDatabase and a spawned shooter. It resets kills, hides the end panels, shows the HUD
	/// and sets the timer to 150 in both modes. BackToArena then starts the 10 s countdown, which
	/// sets LevelTimer to 10 and keeps timerRunning true. IS_GAME_FINISHED is cleared only after
	/// all of this.
	/// </summary>
	public void RestartDMGame ()
	{		
		//da se cic resetuje na 0, jer kad se vraca localna igra treba da ide kao da je sve ko prvi put
		pDatabase.ResetAllKills ();
		pnlDeathMatch.GetComponent<dfPanel> ().IsVisible = false;
		pnlDeadManChoice.IsVisible = false;
		pnlGameOver.IsVisible = false;
		pnlGameOver.Opacity = 100;
		Hud.SetActive (true);
		pnlHud.IsVisible = true;

		if(!Constants.DEATHMATCH)
		{
			LevelTimer=150;
		}
		else{
			LevelTimer=150;
		}
		timerRunning = true;
		stopped = false;
		Helpers.GetShooter().GetComponent<AnimationController> ().ResetCountry ();
		BackToArena ();

		Constants.IS_GAME_FINISHED = false;
	}

	/// <summary>
	/// RPC copy of RestartDMGame, so every peer resets its panels, kills and timer the same way.
	/// </summary>
	[RPC]
	public void RestartDMGameOverNetwork ()
	{
		//da se cic resetuje na 0, jer kad se vraca localna igra treba da ide kao da je sve ko prvi put
		pDatabase.ResetAllKills ();
		pnlDeathMatch.GetComponent<dfPanel> ().IsVisible = false;
		pnlDeadManChoice.IsVisible = false; 
		pnlGameOver.IsVisible = false;
		pnlGameOver.Opacity = 100;
		Hud.SetActive (true);
		pnlHud.IsVisible = true;

		if(!Constants.DEATHMATCH)
		{
			LevelTimer=150;
		}
		else{
			LevelTimer=150;
		}
		timerRunning = true;
		stopped = false;
		Helpers.GetShooter().GetComponent<AnimationController> ().ResetCountry ();
		BackToArena ();

		Constants.IS_GAME_FINISHED = false;
	}

	/// <summary>
	/// First clears each team list, removing only rows whose Drag_PlayerLabel allows destruction.
	/// The index advances only when a row is kept, because RemoveControl shifts later rows down. It
	/// then adds one cloned row per database player: team 1 to red, 2 to blue, anything else to
	/// neutral.
	/// </summary>
	public void SetTeamMembers ()
	{
		List<PlayerDataClass> playersInRoom = pDatabase.GetAll ();
		int i = 0;
		while (spnlRedTeam.Controls.Count > i) {
			playerInTeam.Width = spnlRedTeam.Width - 19;
			if (spnlRedTeam.Controls [i].GetComponent<Drag_PlayerLabel> ().canDestroy) {
				dfControl currControl = spnlRedTeam.Controls [i];
				spnlRedTeam.RemoveControl (currControl);
				Destroy (currControl.gameObject);
			} else {
				i++;
			}
		}
		int j = 0;
		while (spnlNeutralTeam.Controls.Count > j) {
			playerInTeam.Width = spnlNeutralTeam.Width - 19;
			if (spnlNeutralTeam.Controls [j].GetComponent<Drag_PlayerLabel> ().canDestroy) {
				dfControl currControl = spnlNeutralTeam.Controls [j];
				spnlNeutralTeam.RemoveControl (currControl);
				Destroy (currControl.gameObject);
			} else {
				j++;
			}
		}
		int k = 0;
		while (spnlBlueTeam.Controls.Count > k) {
			playerInTeam.Width = spnlBlueTeam.Width - 19;
			if (spnlBlueTeam.Controls [k].GetComponent<Drag_PlayerLabel> ().canDestroy) {
				dfControl currControl = spnlBlueTeam.Controls [k];
				spnlBlueTeam.RemoveControl (currControl);
				Destroy (currControl.gameObject);
			} else {
				k++;
			}
		}


		foreach (PlayerDataClass onePlayer in playersInRoom) {
			if (onePlayer.playerTeam == 1) {
				dfPanel playerPanel = ((GameObject)Instantiate (playerInTeam.gameObject)).GetComponent<dfPanel> ();
				spnlRedTeam.AddControl (playerPanel);
				playerPanel.gameObject.GetComponent<Drag_PlayerLabel> ().SetPlayerName (this, onePlayer.playerName, onePlayer.networkPlayer);
				playerPanel.Width = spnlRedTeam.Width - 19;
				// The row whose name matches the saved player name is highlighted and remembered
				// in player; with duplicate names the last match wins.
				if (onePlayer.playerName == PlayerPrefs.GetString ("playerName")) {
					playerPanel.BackgroundColor = Color.yellow;
					player = playerPanel;
				}
			} else if (onePlayer.playerTeam == 2) {
				dfPanel playerPanel = ((GameObject)Instantiate (playerInTeam.gameObject)).GetComponent<dfPanel> ();
				spnlBlueTeam.AddControl (playerPanel);
				playerPanel.gameObject.GetComponent<Drag_PlayerLabel> ().SetPlayerName (this, onePlayer.playerName, onePlayer.networkPlayer);
				playerPanel.Width = spnlBlueTeam.Width - 19;
				if (onePlayer.playerName == PlayerPrefs.GetString ("playerName")) {
					playerPanel.BackgroundColor = Color.yellow;
					player = playerPanel;
				}
			} else { //Team neutralna
				dfPanel playerPanel = ((GameObject)Instantiate (playerInTeam.gameObject)).GetComponent<dfPanel> ();
				spnlNeutralTeam.AddControl (playerPanel);
				playerPanel.gameObject.GetComponent<Drag_PlayerLabel> ().SetPlayerName (this, onePlayer.playerName, onePlayer.networkPlayer);
				playerPanel.Width = spnlNeutralTeam.Width - 19;
				if (onePlayer.playerName == PlayerPrefs.GetString ("playerName")) {
					playerPanel.BackgroundColor = Color.yellow;
					player = playerPanel;
				}
			}
		}
	} 

	/// <summary>
	/// Forwards a team change for a player number to the database.
	/// </summary>
	public void ChangeTeam (int player, int team)
	{
		pDatabase.ChangeTeam (player, team);
	}


	/// <summary>
	/// Moves the existing own row by reparenting its transform instead of rebuilding the lists. It
	/// sets the local team constant and sends this client's network number, parsed from its string
	/// form, to the database.
	/// </summary>
	public void AddPlayerToRedTeam ()
	{
		player.transform.parent = spnlRedTeam.transform;
		player.Width = spnlRedTeam.Width - 15;
		Constants.TEAM_PLAYER = 1;
		ChangeTeam (int.Parse (Network.player.ToString ()), 1);
	}

	public void AddPlayerToBlueTeam ()
	{
		player.transform.parent = spnlBlueTeam.transform;
		player.Width = spnlBlueTeam.Width - 15;
		Constants.TEAM_PLAYER = 2;
		ChangeTeam (int.Parse (Network.player.ToString ()), 2);
	}

	public void AddPlayerToNeutralTeam ()
	{
		player.transform.parent = spnlNeutralTeam.transform;
		player.Width = spnlNeutralTeam.Width - 15;
		Constants.TEAM_PLAYER = 0;
		ChangeTeam (int.Parse (Network.player.ToString ()), 0); 
	}

	/// <summary>
	/// Removes and destroys the own row from whichever team list currently holds it.
	/// </summary>
	private void ClearTeamPanel ()
	{
		if (player.Parent == spnlNeutralTeam) {
			spnlNeutralTeam.RemoveControl (player);
			Destroy (player.gameObject);
		}
		if (player.Parent == spnlBlueTeam) {
			spnlBlueTeam.RemoveControl (player);
			Destroy (player.gameObject);
		}
		if (player.Parent == spnlRedTeam) {
			spnlRedTeam.RemoveControl (player);
			Destroy (player.gameObject);
		}
	}
 
	/// <summary>
	/// Disconnects and loads scene 0, showing the loading panel meanwhile.
	/// </summary>
	public void LeaveSelectTeam ()
	{
		pnlTeam.SetActive (false);
		pnlLoading.IsVisible = true;
		Network.Disconnect ();
		Application.LoadLevel (0);
	}

	/* DEATH MATCH */
	public void OpenDeathMatchPanel ()
	{
		pnlLoading.IsVisible = false;	

		if (!Constants.IS_GAME_FINISHED) {
			pnlDeathMatch.SetActive (true);
			pnlDeathMatch.GetComponent<dfPanel> ().IsVisible = true;
		} else {
			
			//da se ispise winner splege ovde
			lblWinnerSplegger.Text = pDatabase.GetWinner();
			pnlGameOver.IsVisible = true;
		}
		pnlTeam.GetComponent<dfPanel> ().IsVisible = false;
		Hud.GetComponent<dfPanel> ().IsVisible = false;

		bntJoinDMGame.IsVisible = true;
		bntRestartDMGame.IsVisible = false;
		SetDMPanel ();
	}

	/// <summary>
	/// Opens the score panel as an in-game overlay: it shows the Resume button and hides the join,
	/// restart, back and background controls.
	/// </summary>
	public void ShowScoreDeathMatchPanel ()
	{
		pnlDeathMatch.SetActive (true);
		pnlDeathMatch.GetComponent<dfPanel> ().IsVisible = true;
		pnlGameOver.IsVisible = false;
		Hud.GetComponent<dfPanel> ().IsVisible = false;

		txtSpriteBackground.IsVisible = false;
		lblScoreTitle.IsVisible = true;
		bntJoinDMGame.IsVisible = false;
		bntRestartDMGame.IsVisible = false;
		btnBack.IsVisible = false;
		btnResumeGame.IsVisible = true;
		SetDMPanel ();
	}

	/// <summary>
	/// Reverses ShowScoreDeathMatchPanel and returns the player from the options view.
	/// </summary>
	public void HideScoreDeathMatchPanel ()
	{
		animController.ReturnFromOptions ();
		pnlDeathMatch.SetActive (false);
		pnlDeathMatch.GetComponent<dfPanel> ().IsVisible = false;
		pnlGameOver.IsVisible = false;
		Hud.GetComponent<dfPanel> ().IsVisible = true;

		txtSpriteBackground.IsVisible = true;
		lblScoreTitle.IsVisible = false;
		bntRestartDMGame.IsVisible = true;
		btnResumeGame.IsVisible = false;
		btnBack.IsVisible = true;
	}
 
	/// <summary>
	/// Shows the single deathmatch list and bar in deathmatch mode, otherwise the red and blue
	/// lists and bars.
	/// </summary>
	private void ScorePanelCheck ()
	{
		if (Constants.DEATHMATCH) {
			spnlScoreRed.IsVisible = false;
			spnlScoreBlue.IsVisible = false;
			barRed.IsVisible = false;
			barBlue.IsVisible = false;
			spnlDeathMatch.IsVisible = true;
			barDM.IsVisible = true;
		} else {
			spnlDeathMatch.IsVisible = false;
			barDM.IsVisible = false;
			spnlScoreRed.IsVisible = true;
			spnlScoreBlue.IsVisible = true;
			barRed.IsVisible = true;
			barBlue.IsVisible = true;
		}
	}
 
	/// <summary>
	/// Resolves pDatabase if needed and orders players by spleggerScoreInGame, highest first. The
	/// LINQ query is deferred, so each foreach below runs the sort again on the same list.
	/// </summary>
	public void SetDMPanel ()
	{
		ScorePanelCheck ();
		if (pDatabase == null) {
			pDatabase = GameObject.FindGameObjectWithTag ("ServerCore").GetComponent<PlayerDatabase> ();
		}
		List<PlayerDataClass> list = pDatabase.GetAll ();
		var sortedList = from onePlayer in list
			orderby onePlayer.spleggerScoreInGame descending
				select onePlayer;
 
		if (Constants.DEATHMATCH) {
			while (spnlDeathMatch.Controls.Count > 0) {
				dfControl currControl = spnlDeathMatch.Controls [0];
				spnlDeathMatch.RemoveControl (currControl);
				Destroy (currControl.gameObject);
			}
			foreach (PlayerDataClass onePlayer in sortedList) {
				dfLabel playerLabel = ((GameObject)Instantiate (lblPNameDM.gameObject)).GetComponent<dfLabel> ();
				// Name is left-aligned in 15 characters and the score right-aligned in 2. A player
				// "p1" with 7 becomes "p1", 13 spaces and " 7"; longer names are not cut.
				playerLabel.Text = string.Format ("{0,-15}{1,2}", onePlayer.playerName, onePlayer.drawScoreInGame.ToString ());
				spnlDeathMatch.AddControl (playerLabel); 
				playerLabel.Width = spnlDeathMatch.Width - 19;
				if (onePlayer.playerName == PlayerPrefs.GetString ("playerName")) {
					playerLabel.BackgroundColor = Color.yellow;
				}
			}

			// The points panel repeats the same rows on a grey background, marking the local
			// player with yellow text instead of a yellow background.
			while (spnlPoints.Controls.Count > 0) {
				dfControl currControl = spnlPoints.Controls [0];
				spnlPoints.RemoveControl (currControl);
				Destroy (currControl.gameObject);
			}
			foreach (PlayerDataClass onePlayer in sortedList) {
				dfLabel playerLabel = ((GameObject)Instantiate (lblPNameDM.gameObject)).GetComponent<dfLabel> ();
				playerLabel.Text = string.Format ("{0,-15}{1,2}", onePlayer.playerName, onePlayer.drawScoreInGame.ToString ());
				spnlPoints.AddControl (playerLabel);
				playerLabel.Width = spnlPoints.Width - 19;
				playerLabel.BackgroundColor = Color.grey;
				if (onePlayer.playerName == PlayerPrefs.GetString ("playerName")) {
					playerLabel.Color = Color.yellow;
				}
			}
		} else {
			while (spnlScoreRed.Controls.Count > 0) {
				dfControl currControl = spnlScoreRed.Controls [0];
				spnlScoreRed.RemoveControl (currControl);
				Destroy (currControl.gameObject);
			}
			while (spnlScoreBlue.Controls.Count > 0) {
				dfControl currControl = spnlScoreBlue.Controls [0];
				spnlScoreBlue.RemoveControl (currControl);
				Destroy (currControl.gameObject);
			}
			// In team mode only team 1 goes to the red list; every other team, including neutral
			// 0, is listed under blue.
			foreach (PlayerDataClass onePlayer in sortedList) {
				if (onePlayer.playerTeam == 1) {
					dfLabel playerLabel = ((GameObject)Instantiate (lblPNameDM.gameObject)).GetComponent<dfLabel> ();
					playerLabel.Text = string.Format ("{0,-15}{1,2}", onePlayer.playerName, onePlayer.spleggerScoreInGame.ToString ());
					spnlScoreRed.AddControl (playerLabel);
					playerLabel.Width = spnlScoreRed.Width - 19;
					if (onePlayer.playerName == PlayerPrefs.GetString ("playerName")) {
						playerLabel.BackgroundColor = Color.yellow;
					}
				} else {
					dfLabel playerLabel = ((GameObject)Instantiate (lblPNameDM.gameObject)).GetComponent<dfLabel> ();
					playerLabel.Text = string.Format ("{0,-15}{1,2}", onePlayer.playerName, onePlayer.spleggerScoreInGame.ToString ());
					spnlScoreBlue.AddControl (playerLabel);
					playerLabel.Width = spnlScoreBlue.Width - 19;
					if (onePlayer.playerName == PlayerPrefs.GetString ("playerName")) {
						playerLabel.BackgroundColor = Color.yellow;
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces any previous own row in the deathmatch list with a fresh prefab row showing
	/// playerName. The row is highlighted when the name still equals the saved one.
	/// </summary>
	public void AddPlayerToDeathMatch ()
	{
		ClearDeathMatch ();
		player = (dfLabel)spnlDeathMatch.AddPrefab (lblPNameDM);
		((dfLabel)player).Text = playerName;
		player.Width = spnlDeathMatch.Width - 15;
		player.IsVisible = true;
		if (playerName == PlayerPrefs.GetString ("playerName")) {
			((dfLabel)player).BackgroundColor = Color.yellow;
		}
	}
 
	private void ClearDeathMatch ()
	{
		if (player != null && player.Parent == spnlDeathMatch) {
			spnlDeathMatch.RemoveControl (player);
			Destroy (player.gameObject);
		}
	} 

	/// <summary>
	/// Locks the cursor and shows the HUD only while the game is not finished. It spawns the player
	/// here only in deathmatch mode. It builds the joined level and then runs SkyReset, which
	/// clears the terrain and creates level 1.
	/// </summary>
	public void JoinDMGame ()
	{
		Screen.lockCursor= true;
		pnlWarning.IsVisible = false;
		if (!Constants.IS_GAME_FINISHED) {
			Hud.SetActive (true);
			pnlHud.IsVisible = true;
		} else {
			Hud.SetActive (false);
		}

		pnlOptions.SetActive (true);
		pnlDeathMatch.SetActive (false);
		pnlGameOver.IsVisible = false;

		if (Constants.DEATHMATCH) {
			SetupDMGame ();
		}
		if (spleggManager == null) {
			spleggManager = FindObjectOfType<SpleggGameManager> ();
		}
		spleggManager.CreateLevelJoin ();
		SkyReset ();
	}

	/// <summary>
	/// Clears the own row, closes the panels, disconnects and reloads scene 0.
	/// </summary>
	public void LeaveDeathMatch ()
	{
		ClearDeathMatch ();
		pnlDeathMatch.SetActive (false);
		pnlGameOver.IsVisible = false;
		Network.Disconnect ();
		Application.LoadLevel (0); 
	}
     
	/// <summary>
	/// Binds the first inactive bar to the target and the current main camera and links it to the
	/// target's HealthAndDamage if present. It then activates the bar and returns it; it returns
	/// null when every bar is in use.
	/// </summary>
	public GameObject EnableProgresBar (GameObject target)
	{
		foreach (GameObject progBar in bars) {
			if (!progBar.activeSelf) { 
				FollowObject follow = progBar.transform.GetComponent<FollowObject> ();
				if (follow != null) {
					follow.mainCamera = MainCamera;
					follow.attach = target;
				}
				HealthAndDamage healthAndDamage = target.GetComponent<HealthAndDamage> ();
				if (healthAndDamage != null) {
					healthAndDamage.ProgressBar = progBar.GetComponent<dfProgressBar> ();
				}
				progBar.SetActive (true);
				return progBar;
			}
		}
		return null;
	}
 
	/// <summary>
	/// Picks an int in 1..4094 and formats it as hex, left-padding with '1' to three digits. For
	/// example, 10 gives "A", then "1A", then "#11A"; 4094 gives "#FFE".
	/// </summary>
	private string getRandColor () {  
		string rand = string.Format ("{0:X}", UnityEngine.Random.Range (1, 4095));
		while (rand.Length < 3) {
			rand = "1" + rand;
		}
		return "#" + rand;
	}
 
	//set both guesses at once
	public void ResetFlags ()
	{
		guessedWord = false;
		canIGuessWord = true;
	}

	/// <summary>
	/// Takes the yaw difference between camera and target, adds 360 when negative, and maps it to
	/// one of eight 45-degree sectors, with 0 to 22.5 and 337.5 up to 360 giving 4. For example,
	/// camera 30 and target 200 give -170, then 190, so the result is 0. Values from 359.9 up to
	/// 360 match no branch and keep the default 4.
	/// </summary>
	public int GetHited (Transform myCamera, Transform hitedMan)
	{
		int direction = 4;
		float angle = myCamera.eulerAngles.y - hitedMan.eulerAngles.y;
		if (angle < 0) {
			angle = 360 + angle;
		}
		if (angle >= 22.5 && angle < 67.5) {
			direction = 5;
		} else if (angle >= 67.5 && angle < 112.5) {
			direction = 6;
		} else if (angle >= 112.5 && angle < 157.5) {
			direction = 7;
		} else if (angle >= 157.5 && angle < 202.5 ) {
			direction = 0;
		} else if (angle >= 202.5 && angle < 247.5 ) {
			direction = 1;
		} else if (angle >= 247.5 && angle < 292.5 ) {
			direction = 2;
		} else if (angle >= 292.5 && angle < 337.5 ) {
			direction = 3;
		} else if (angle >= 337.5 && angle < 359.9f || angle >= 0  && angle < 22.5 ) {
			direction = 4;
		} 
		return direction;
	}

	/// <summary>
	/// Unlocks the cursor so the menu can be clicked, and hides the HUD behind it.
	/// </summary>
	public void MenuOptionsShow ()
	{   
		Screen.lockCursor = false; 
		pnlMenuOptions.Opacity = 1;
		pnlMenuOptions.IsVisible = true;
		pnlHud.IsVisible = false;
	}
	public void MenuOptionsHide ()
	{
		pnlMenuOptions.IsVisible = false;
		pnlHud.IsVisible = true;
	}

	public void ShopHide ()
	{	
		pnlShop.IsVisible = false;
		pnlHud.IsVisible = true;
	}

	/// <summary>
	/// Fills the palette with 50 colour buttons, ids 1 to 50, but only when it is empty, so
	/// reopening reuses them. It always resets the delete button to its unpressed sprites.
	/// </summary>
	private void GetCubeColors ()
	{
		if (sPnlCubeColors.Controls.Count <= 0) {
			ClearSpnlCubeColors ();
			for (int i = 1; i < 51; i++) {
				dfButton btn = (dfButton)sPnlCubeColors.AddPrefab (btnCubeColor);
				btn.GetComponent<SelectCubeColor> ().SetData (this, (i)); 
			}
		}
		btnKramp.BackgroundSprite = "delete";
		btnKramp.FocusSprite="delete";
	}

	public void ClearSpnlCubeColors ()
	{
		while (sPnlCubeColors.Controls.Count > 0) {
			dfControl currControl = sPnlCubeColors.Controls [0];
			sPnlCubeColors.RemoveControl (currControl);
			Destroy (currControl.gameObject);
		}
	}

	/// <summary>
	/// Toggles delete mode: any non-zero selection switches to 0, and 0 switches back to
	/// currentColor. If no colour has been chosen yet, currentColor is -1, so the selection becomes
	/// -1 and CreateDeleteBlock then does nothing. Brick placement is blocked either way.
	/// </summary>
	public void Kramp ()
	{

		if (selectedBlock != 0) {
			canPutBrickDown = false;
			SelectedBlock (0);
			btnKramp.BackgroundSprite = "deletePressed";
			btnKramp.FocusSprite="deletePressed";
		} else {
			canPutBrickDown = false;
			SelectedBlock (currentColor); 
			btnKramp.BackgroundSprite = "delete";
			btnKramp.FocusSprite="delete";
		}

	}
     	                         
	/// <summary>
	/// Always forwards the id to the animation controller. Only positive ids close the palette, set
	/// the blocks button icon to the sprite named by the id, and become the remembered colour.
	/// </summary>
	public void SelectedBlock (int id)
	{
		selectedBlock = id;

		animController.selectedBlock = id; 
		if (id > 0) {
			sPnlCubeColors.IsVisible = false;
			btnBlocks.transform.GetComponentInChildren <dfSprite> ().SpriteName = id.ToString ();
			currentColor = id;
		}

		
	}

	/// <summary>
	/// Delegates to the FPS input component; a player must have been set up first.
	/// </summary>
	public void JumpNow ()
	{ 
		fpsControl.Jump ();
	}

	/// <summary>
	/// Opening the palette fills it and unlocks the cursor for clicking. Closing it reselects
	/// currentColor, which leaves delete mode, and locks the cursor again.
	/// </summary>
	public void BlocksFromHud ()
	{
		
		if (!sPnlCubeColors.IsVisible) {
			sPnlCubeColors.IsVisible = true;
			GetCubeColors ();
			canPutBrickDown = false;
			Screen.lockCursor= false;
		} else {
			sPnlCubeColors.IsVisible = false;
			SelectedBlock(currentColor);
			canPutBrickDown=false;
			Screen.lockCursor= true;
		}
	}

	/// <summary>
	/// Needs an object named "spleggSpawnPos" in the scene. It hides the choice panel, shows the
	/// HUD, then SkyReset moves the player to a fresh spawn and rebuilds the level.
	/// </summary>
	public void RespawnKilled ()
	{
		GameObject spawnPos = GameObject.Find ("spleggSpawnPos");

		int index = UnityEngine.Random.Range(0, spawnPos.transform.childCount);

		pnlDeadManChoice.IsVisible = false;
		pnlHud.IsVisible = true;

		SkyReset();
	}
    
	/// <summary>
	/// Serializes the name, email, saved score, app id and device id to JSON with MiniJSON and
	/// URL-escapes it into the "ht" query parameter. After the request finishes, a non-empty parsed
	/// response counts as success and any other result shows the failure text in red.
	/// </summary>
	private IEnumerator SendScore ()
	{

		Dictionary<string,object> ht = new Dictionary<string, object> ();

		ht.Add ("nickname", PlayerPrefs.GetString ("playerName"));
		ht.Add ("email", PlayerPrefs.GetString ("userEmail"));
		ht.Add ("score", PlayerPrefs.GetInt ("myBuildItScore"));
		ht.Add ("appid", "YOUR_APP_ID");
		ht.Add ("UDID", SystemInfo.deviceUniqueIdentifier);


		WWW www = new WWW ("http://scores.example:11148/Service/UserService/SetScore" +

			"?ht=" + WWW.EscapeURL (MiniJsonExtensions.dictionaryToJsonMiniJSON (ht)));

		yield return www;

		ht.Clear ();

		string response = GetStringForResponse (www.text);



		if (response != string.Empty) {
			lblInfo.Text = "Success! You score is posted!";
			lblInfo.IsVisible = true;
			lblInfo.Color = Color.green;
			dfTweenFloat showError = lblInfo.GetComponentInChildren<dfTweenFloat> ();
		} else {
			lblInfo.Text = "Failed to post the score! No network connection or your email is not set!";
			lblInfo.IsVisible = true;
			lblInfo.Color = Color.red;
			dfTweenFloat showError = lblInfo.GetComponentInChildren<dfTweenFloat> ();
		}

	}

	/// <summary>
	/// Parses the reply as XML and returns the text of its first &lt;string&gt; element; empty
	/// input is returned as is. Setting XmlResolver to null keeps the parser from fetching any
	/// external resource.
	/// </summary>
	private string GetStringForResponse (string text)
	{
		if (text != string.Empty) {
			var xml = new XmlDocument ();
			xml.XmlResolver = null;
			xml.LoadXml (text);
			return xml.GetElementsByTagName ("string") [0].InnerText;
		}
		return text;
	}

	/// <summary>
	/// The upload starts only when PlayerPrefs reports the user as logged in; it is started by
	/// name.
	/// </summary>
	public void SendScoreNow ()
	{
		if (LoggedIn) {
			StartCoroutine ("SendScore");
		}
	}
 
	/// <summary>
	/// Shows a green join message and plays its fade tween.
	/// </summary>
	public void SomebodyJoinedGame (string whoJoined)
	{
		lblWhoJoined.Color = Color.green;
		lblWhoJoined.IsVisible = true;
		lblWhoJoined.Text = whoJoined+" joined the game!";
		lblWhoJoined.GetComponent<dfTweenFloat> ().Play ();
	}


	/// <summary>
	/// Starts the pre-game countdown at 10 s and makes the timer label visible.
	/// </summary>
	public void GameCanStartInTen ()
	{
		//timer 10s dok se ne pali igra
			
		timerRunning = true;
		lblTimer.IsVisible = true;
		LevelTimer= 10;
		
		
	}
  
	/// <summary>
	/// Order matters: terrain and kills are cleared before IsAnimator is set and the player is
	/// moved to a new spawn. Level 1 is created last, on the cleared ground. The blocks icon is
	/// reset to sprite "0".
	/// </summary>
	private void SkyReset ()
	{
		Screen.lockCursor = true; 
		if (spleggManager == null) {
			spleggManager = transform.GetComponent<SpleggGameManager> ();
		}
		spleggManager.ClearTerrain ();
		pDatabase.ResetAllKills ();

		
		IsAnimator = true;

		btnBlocks.transform.GetComponentInChildren <dfSprite> ().SpriteName = "0";

		if (shooter != null) {
			shooter.transform.position = GetSpawnPosition ();
		}

		pnlMenuOptions.BringToFront ();
		spleggManager.CreateLevel (1);
	}

	/// <summary>
	/// The message first shows the raw network player and is then replaced with the name from the
	/// database. When the leaving player's number equals animatorID, the timer drops to 5 so the
	/// round resets; otherwise only the leave message is shown.
	/// </summary>
	public void ShowWhoDisconnected (NetworkPlayer player)
	{
		lblWhoJoined.Color = Color.red;
		lblWhoJoined.IsVisible = true;
		lblWhoJoined.Text = player+" left the game! Reset in 5 sec!";
		lblWhoJoined.GetComponent<dfTweenFloat> ().Play ();

		string playerName = pDatabase.GetName (player);
		if (int.Parse (player.ToString ()) == animatorID) {
			lblWhoJoined.Text = playerName+" left the game! Reset in 5 sec!";
			LevelTimer = 5;
		} else {
			lblWhoJoined.Text = playerName+" left the game!";
		}
	}

	/// <summary>
	/// A positive selection places a box and 0 deletes one; -1, meaning nothing selected, does
	/// nothing.
	/// </summary>
	public void CreateDeleteBlock ()
	{
		if (selectedBlock > 0) {
			animController.CreateBox ();
		} else if (selectedBlock == 0) {
			// kada je 0 znaci dodirnuto je kao false, ovde da se upise delete
			animController.DeleteBox ();
		}

	}


	private void CheckIfItIsPC ()
	{
		
	}

}
