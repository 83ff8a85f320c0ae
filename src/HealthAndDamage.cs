/*
 * Keeps one player's health, team, name, skin and saved scores. On the owner, Awake takes the name
 * and skin from PlayerPrefs and renames the player if any scene object already has that name. It
 * then stores them in the local PlayerDatabase and broadcasts them with a buffered RPC, so players
 * who join later get them too. The Health setter clamps the value and sends it to the GameManager
 * on the owner or to the progress bar on remote copies. Team changes travel the same buffered way.
 */
using UnityEngine;

public class HealthAndDamage : MonoBehaviour {
	public int myHealth  = 100;
	
	private int previousHealth = 100;
	[HideInInspector]
	public GameManager gManager;
	private int maxHealth = 100;
	
	private dfProgressBar progressBar;
	private PlayerDatabase dataScript;
	private AnimationController animController;
	
	[HideInInspector]
	public int myAllKills = 0;
	[HideInInspector]
	public int mySpleggScore = 0;
	
	public int myTeam = 0;
	
	public string playerName;
	
	private int avatarSkin;
	private SkinnedMeshRenderer avatarLook;
	private bool isMine;
	public string myAttacker;
	private bool destroyed = false;
	
	public int MaxHealth{
		get { return this.maxHealth; }
	}
	
	public dfProgressBar ProgressBar{
		get	{ return this.progressBar; }
		set { progressBar = value; }
	}
	
	public GameManager GameManager{
		get	{ return this.gManager; }
		set { gManager = value; }
	}
	
	public int PreviousHealth{
		get	{ return this.previousHealth; }
		set { this.previousHealth = value; }
	}
	
	public int Health {
		
		get { return this.myHealth; }
        set {
			// Clamps to the range 0 to maxHealth; for example, 130 becomes 100 and -20 becomes 0.
			this.myHealth = Mathf.Max(0, Mathf.Min(this.maxHealth, value));
			
			if(isMine){
				gManager.Health = myHealth;
			}else if(progressBar != null){
				this.ProgressBar.Value = this.myHealth;
			}
		}
	}
	
	public void SetMaxHealth(){
		
		destroyed = false;
	}
	
	void Awake(){
		if(networkView.isMine){
			isMine = true;
			playerName = PlayerPrefs.GetString("playerName");
			avatarSkin = PlayerPrefs.GetInt("AvatarSkin");
			
			// Any game object whose name matches, including this player's own copy, triggers the
			// rename. Random.Range with int bounds gives a whole number, so a name such as "(523)",
			// which is then saved for later sessions.
			foreach (GameObject playerObj in FindObjectsOfType(typeof(GameObject)))
        	{
	  			if( playerName == playerObj.name){
					float randNum = Random.Range(0,1000);
					playerName = "(" + randNum.ToString() + ")";
					PlayerPrefs.SetString("playerName", playerName);
				}
			}
			// Local state is filled in before the broadcast. The AllBuffered RPC then runs
			// UpdateMyNameEverywhere on this copy as well, which renames the object.
			UpdateLocalGameManager();
			networkView.RPC("UpdateMyNameEverywhere", RPCMode.AllBuffered, playerName, avatarSkin);
		}
	}
	
	void Start(){
		
		
		// Remote bars start full, and Start reloads kill and score totals from PlayerPrefs.
		if ( progressBar != null ) {
			progressBar.Value = maxHealth;
		}
		GameObject serverCore = GameObject.Find("ServerCore");
		dataScript = serverCore.GetComponent<PlayerDatabase>();
		animController = transform.GetComponent<AnimationController>();
		myAllKills = PlayerPrefs.GetInt("allPlayerKills");
		mySpleggScore = PlayerPrefs.GetInt("mySpleggScore");
	}
	
	/// <summary>
	/// Sets the team here at once; the buffered RPC reaches every copy, including players who join
	/// later.
	/// </summary>
	public void SetTeam(int team){
		myTeam = team;
		networkView.RPC("UpdateMyTeamEverywhere", RPCMode.AllBuffered, team);
	}
	
	[RPC]
	void UpdateMyTeamEverywhere(int team){
		myTeam = team;
	}
	
	void UpdateLocalGameManager(){
		GameObject serverCore = GameObject.Find("ServerCore");
		PlayerDatabase playerDataBase = serverCore.GetComponent<PlayerDatabase>();
		playerDataBase.SetName(playerName);
		playerDataBase.SetSkin(avatarSkin);
		gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
		SetSkinOfSpecificAvatar(avatarSkin);
		
		CommunicationWindow cWindow = serverCore.GetComponent<CommunicationWindow>();
		cWindow.playerName = playerName;
	}
	
	[RPC]
	void UpdateMyNameEverywhere(string pName, int myAvatarSkin){
		
		// Renaming the object makes each copy carry its owner's name, and the radar label is
		// refreshed to show it.
		gameObject.name = pName;
		playerName = pName;
		transform.GetComponent<RadarMarker>().RefreshLabelName();
		avatarSkin = myAvatarSkin;
		
		if(gManager == null){
			gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
		}
		
		SetSkinOfSpecificAvatar(myAvatarSkin);
	}
	
	public void SetSkinOfSpecificAvatar(int IDOfSkin){
		// The renderer is looked up once under the first child's "avatar" object and then cached.
		if ( avatarLook == null ) {
			avatarLook = transform.GetChild(0).FindChild("avatar").GetComponent<SkinnedMeshRenderer>();
		}
		
		avatarLook.material = GetAvatarMaterial(IDOfSkin);
	}
	
	Material GetAvatarMaterial(int skinID){
		Material avatarMaterial;
		
		// Skin -1 loads a separate material, 0 to 10 load the matching skin, and any other id
		// falls back to skin0.
		switch(skinID){
			case -1:
				avatarMaterial = Resources.Load("AvatarSkins/skinHited", typeof(Material)) as Material;
			break;
			case 0:
				avatarMaterial = Resources.Load("AvatarSkins/skin0", typeof(Material)) as Material;
			break;
			case 1:
				avatarMaterial = Resources.Load("AvatarSkins/skin1", typeof(Material)) as Material;
			break;
			case 2:
				avatarMaterial = Resources.Load("AvatarSkins/skin2", typeof(Material)) as Material;
			break;
			case 3:
				avatarMaterial = Resources.Load("AvatarSkins/skin3", typeof(Material)) as Material;
			break;
			case 4:
				avatarMaterial = Resources.Load("AvatarSkins/skin4", typeof(Material)) as Material;
			break;
			case 5:
				avatarMaterial = Resources.Load("AvatarSkins/skin5", typeof(Material)) as Material;
			break;
			case 6:
				avatarMaterial = Resources.Load("AvatarSkins/skin6", typeof(Material)) as Material;
			break;
			case 7:
				avatarMaterial = Resources.Load("AvatarSkins/skin7", typeof(Material)) as Material;
			break;
			case 8:
				avatarMaterial = Resources.Load("AvatarSkins/skin8", typeof(Material)) as Material;
			break;
			case 9:
				avatarMaterial = Resources.Load("AvatarSkins/skin9", typeof(Material)) as Material;
			break;
			case 10:
				avatarMaterial = Resources.Load("AvatarSkins/skin10", typeof(Material)) as Material;
			break;
			default:
				avatarMaterial = Resources.Load("AvatarSkins/skin0", typeof(Material)) as Material;
			break;
		}
		
		return avatarMaterial;
	}
}
