/*
 * Drives the player avatar's animations and lets the local player place and remove cubes by
 * tapping the screen. Awake sets up one of two roles from the network view. The owner sees the
 * first-person model and camera, while remote copies show the third-person model. Each frame the
 * owner turns single-finger taps into ray marches through the cube grid, which then call the
 * SpleggGameManager create or delete methods. Every copy cross-fades a run or idle clip chosen by
 * animType and whether it is moving. Shots and deaths play sounds through WeaponAudio and
 * CameraAudio.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	/// <summary>
	/// Clips for the first-person model; ReturnToRun uses run clips at 0, 1, 2, 6, 8, 11 and 14 and
	/// idle clips at 16 to 21.
	/// </summary>
	private string[] animName = new string[]{"RunGun", "RunShotgun", "RunSemiRiffle", "ReloadGun", "ReloadShotgun", "ReloadSemiRiffle", "RunSniper", "ReloadSniper", "RunBMFG",
					"ReloadBMFG", "ShootBMFG", "RunBomb", "ReloadBomb", "ShootBomb", "RunHellfire", "ReloadHellfire", 
					"StaticGun", "StaticRifle", "StaticShotgun", "StaticSniper", "StaticBMFG", "StaticBomb", "ShootGun", "ShootSniper", "ShootShotgun", "ShootRifle", "StaticHellfire"};

	/// <summary>
	/// Clips for the third-person model that other players see; ReturnToRunOthers pairs a moving
	/// clip with an Idle* clip from index 11 on.
	/// </summary>
	private string[] animNameOther = new string[]{"Gun", "Riffle", "DeathGun", "DeathRiffle", "RunBMFG", "DeathBMFG",
					"RunHellfire", "DeathHellfire", "RunBomb", "DeathBomb", "Idle",
					"IdleGun", "IdleRifles", "IdleRocketLauncher", "IdleMinigun", "IdleGrenade"};

	private GunDefinition gunSelected;
	private WeaponAudio weaponAudio;
	private CameraAudio cameraAudio;
	
	public GameObject weaponPos;
	public GameObject weaponPosFPS;
	[HideInInspector]
	public int networkPlayerID;
	
	public GameObject avatar;
	public GameObject avatarFPS;
	public Camera cameraFPS;
	private Camera shootFromCamera;
	private SkinnedMeshRenderer avatarMesh;
	[HideInInspector]
	public bool isFree = false;
	

	private Animation anim;
	private Animation animWeapon;

	private SpleggGameManager drawManager;
	private GameManager gManager;
	private string weaponName;

	public int selectedBlock;
	
	/// <summary>
	/// Set once in Awake; Update uses it to choose between input handling and the remote animation
	/// path.
	/// </summary>
	private bool isMine;

	/// <summary>
	/// Weapon animation group read by both animation switches; it starts at 1, the pistol-style
	/// pair.
	/// </summary>
	private int animType = 1;

	void Awake(){

		networkPlayerID = int.Parse(Network.player.ToString());
		gManager = GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>();
		drawManager = gManager.transform.GetComponent<SpleggGameManager>();
		hDamage = transform.GetComponent<HealthAndDamage>();
		weaponAudio = transform.GetComponent<WeaponAudio>();
		
		//If I am not mine
		if (networkView != null && !networkView.isMine)
		{
			// A remote copy shows only the third-person avatar, and its skinned mesh is kept so
			// HideAvatar and UnhideAvatar can toggle it.
			isMine = false;
			anim = avatar.animation;
			avatarFPS.SetActive(false);
			avatar.SetActive(true);
			
			cameraFPS.gameObject.SetActive(false);
			
			charMotor = GetComponent<CharacterMotorCS>();
			
			avatarMesh = avatar.transform.FindChild("avatar").GetComponent<SkinnedMeshRenderer>();
		}
		else
		{
			// Only the owner reaches this branch, so the first-person model, crosshair and ray
			// camera exist only on the local copy.
			bulletPrefab = Resources.Load("Weapons/rocket_BMFG", typeof(GameObject)) as GameObject;
			
			isMine = true;
			anim = avatarFPS.animation;
			
			avatar.SetActive(false);
			avatarFPS.SetActive(true);
			
			cameraFPS.gameObject.SetActive(true);
			
			// Crosshair sits at screen centre, 10 pixels lower; on a 1280x720 screen that is (640,
			// 350).
			crossPos = new Vector2(Screen.width / 2, Screen.height / 2-10);			
		
			// The ray camera is the parent of cameraFPS; CreateBox and DeleteBox cast from it.
			spawnEggs = cameraFPS.transform.parent.gameObject;
			shootFromCamera = spawnEggs.GetComponent<Camera>();
		}
		
		// Both roles need CameraAudio, because both animation paths report walking or stopping to
		// it.
		cameraAudio = transform.FindChild("Main Camera").GetComponent<CameraAudio>();
	}
	
	
	void Start () {
		NetworkViewID netViewID = networkView.viewID;
	}
	
	public void ReturnFromOptions(){
		weaponAudio.ReturnFromOptions();
	}
	
	void Update () {
		// The owner reads touches every frame, but its animations run only while
		// Constants.CAN_SHOOT is set.
		if(isMine){
			
			UpdateRaycast();
			
			if(Constants.CAN_SHOOT){
				ReturnToRun();
				
			}
		}else{
			
			// Remote copies stop animating while flagged dead; IAmOtherAndNotDead clears the flag.
			if(!iAmOtherAndDead){
				ReturnToRunOthers();
			}
		}
	}
	
	void UpdateRaycast(){
		// Only single-finger input counts, so two-finger gestures never place or remove cubes.
		if (Input.touchCount == 1) {
			touch = Input.GetTouch(0);

			// The start point is kept so that Ended can tell a tap from a drag.
			if ( touch.phase == TouchPhase.Began ) {
				positionTouch = touch.position;
			} else if ( touch.phase == TouchPhase.Ended ) {
					// Edits are ignored while the cube colour panel or options menu is open, or
					// when the manager's IsAnimator is false.
					if ( !gManager.sPnlCubeColors.IsVisible && !gManager.pnlMenuOptions.IsVisible && gManager.IsAnimator ) {
						// A touch counts as a tap when it ends less than 30 pixels from where it
						// began; selectedBlock 0 means delete, and any positive value is the block
						// to place.
						if ( gManager.canPutBrickDown && Vector3.Distance(positionTouch, touch.position) < 30 ) {
							if ( selectedBlock > 0 ) {
								CreateBox();
							} else if ( selectedBlock == 0 ) {
								DeleteBox();
							}
						}
					// canPutBrickDown is re-armed after every touch that passes the panel check,
					// so a block from the manager lasts only one tap.
					gManager.canPutBrickDown = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true when the target cell is outside the 40x40 floor (x or z outside 0 to 39);
	/// height is not checked.
	/// </summary>
	bool GetBackFromRaycast(int x, int y , int z){
		if(x < 0 || x > 39 || z < 0 || z > 39){
			return true;
		}
			
		return false;
	}
	
	/// <summary>
	/// Marches along the ray from the ray camera through the pointer in 0.01 steps and converts
	/// each point to grid cell coordinates with LongiLati. The first cell that Helpers reports as
	/// occupied (non-zero id) is the hit. The new cube goes in the neighbouring cell on the face
	/// the ray entered. The march gives up silently after 60 units.
	/// </summary>
	public void CreateBox(){
		Vector3 tempCube = defBoxPos;
		float distance = 0.01f;
		
		Vector3 rayPoint = shootFromCamera.transform.position;
		Vector3 rayOrigin = new Vector3(rayPoint.x, rayPoint.y, rayPoint.z);
		LongiLati gridCell = new LongiLati();
		// defBoxPos is the "nothing hit yet" marker; the loop repeats until a hit is accepted or
		// the distance limit returns.
		do {
			try {
				distance += .01f;
				//assign the ray
				rayPoint = shootFromCamera.ScreenPointToRay(Input.mousePosition).GetPoint(distance);
			
				gridCell.SetNoPhzx(new Vector3(rayPoint.x, rayPoint.y, rayPoint.z));
				
				if ( Helpers.GetCountryCubeId(gridCell.x, gridCell.y, gridCell.z) != 0 ) {
					tempCube = new Vector3(gridCell.x, gridCell.y, gridCell.z);
				}

			} catch {
				// A failed step is logged and the march moves on to the next distance.
				Debug.Log("greska");
			}
			
			// The 60-unit reach limit ends the march without placing anything.
			if ( Vector3.Distance(shootFromCamera.transform.position, rayPoint) > 60) {
				return;	
			}
			
			if ( tempCube != defBoxPos ) {
				int x = (int)tempCube.x;
				int y = (int)tempCube.y;
				int z = (int)tempCube.z;
				// Example: hit cube (3,1,4) with ray point (3.5,1.95,4.4) gives side 1, so the new
				// cube goes at (3,2,4).
				int side = GetSide(rayPoint, tempCube);
				GetSideCubePos(side, ref x, ref y, ref z);
				if ( !GetBackFromRaycast(x, y, z) ) {
					drawManager.CreateBox(x, y, z, selectedBlock, true);
				} else {
					// If the neighbour cell is off the floor, the hit is dropped and the march
					// goes deeper along the ray.
					tempCube = defBoxPos;
				}
			}
		} while ( tempCube == defBoxPos );
	}
	
	/// <summary>
	/// Same ray march as CreateBox, but it removes the first occupied cell itself instead of a
	/// neighbour.
	/// </summary>
	public void DeleteBox(){
		Vector3 tempCube = defBoxPos;
		float distance = 0.01f;
		
		Vector3 rayPoint = shootFromCamera.transform.position;
		Vector3 rayOrigin = new Vector3(rayPoint.x, rayPoint.y, rayPoint.z);
		LongiLati gridCell = new LongiLati();
		do {
			try {
				distance += .01f;
				//assign the ray
				rayPoint = shootFromCamera.ScreenPointToRay(Input.mousePosition).GetPoint(distance);
			
				gridCell.SetNoPhzx(new Vector3(rayPoint.x, rayPoint.y, rayPoint.z));
				
				if ( Helpers.GetCountryCubeId(gridCell.x, gridCell.y, gridCell.z) != 0 ) {
					tempCube = new Vector3(gridCell.x, gridCell.y, gridCell.z);
				}

			} catch {
				Debug.Log("greska");
			}
			
			if ( Vector3.Distance(shootFromCamera.transform.position, rayPoint) > 60) {
				return;	
			}
			
			if ( tempCube != defBoxPos ) {
				int x = (int)tempCube.x;
				int y = (int)tempCube.y;
				int z = (int)tempCube.z;
				// Cubes at height 0 are never deleted; hitting one still ends the loop, since
				// tempCube is no longer the marker.
				if ( y > 0 ) {
					drawManager.DeleteBox(x, y, z, true);
				}
			}
		} while ( tempCube == defBoxPos );
	}
	
	/// <summary>
	/// Chooses the cube face nearest the ray point from the offset between them. The smallest
	/// offset component marks a low face (6 is -x, 2 is -y, 5 is -z), and the largest marks a high
	/// face (4 is +x, 1 is +y, 3 is +z). Whichever lies closer to its face wins.
	/// </summary>
	int GetSide(Vector3 rayPos, Vector3 cubePos ){
		int resultSide = 0;
		
		Vector3 diff = rayPos - cubePos;
		float[] diffArray = new float[3]{diff.x, diff.y, diff.z};
		 
		int min = 0, max = 0;
        for (int i = 0; i < 3; i++) {
            if (diffArray[i] < diffArray[min])
                min = i;
            if (diffArray[i] > diffArray[max])
                max = i;
        }
		
		   // Compares the distance to the nearest low face with the distance to the nearest high
		   // face (1 minus the largest offset). Example: offset (0.5,0.95,0.4) gives 0.4 against
		   // 0.05, so the high side wins with max 1, which is side 1.
		   if (diffArray[min] < 1 - diffArray[max]) {
            switch (min) {
            case 0:
				resultSide = 6;
                break;
            case 1:
				resultSide = 2;
                break;
            case 2:
				resultSide = 5;
                break;
            }
        } else {
            switch (max) {
            case 0:
				resultSide = 4;
                break;
            case 1:
				resultSide = 1;
                break;
            case 2:
				resultSide = 3;
                break;
            }
        }
		
		return resultSide;
	}
	
	/// <summary>
	/// Moves the coordinates one cell across the face numbered by GetSide; any other side value
	/// leaves them unchanged.
	/// </summary>
	void GetSideCubePos(int side, ref int x, ref int y, ref int z){
		switch ( side ) {
		
			case 1:
				y++;
				break;
			case 2:
				y--;
				break;
			case 3:
				z++;
				break;
			case 4:
				x++;
				break;
			case 5:
				z--;
				break;
			case 6:
				x--;
				break;
		}
	}

	void ReturnToRun() {
		// Falling to y -30 or below reports death every frame until the position changes.
		if ( transform.position.y <= -30 ) {
			gManager.IamDead();	
		}
		
		if(Constants.CAN_SHOOT){
			
			if ( fpsControl == null ) {
				fpsControl = GetComponent<FPSInputControl>();
			}
			
			bool isMoving = fpsControl.IsMoving();
			// Each weapon group picks a run clip while FPSInputControl reports movement and a
			// static clip otherwise; groups 3 and 8 share the rifle clips.
			switch(animType){
			case 1:
				if (isMoving){
					anim.CrossFade(animName[0]);
				}else{
					anim.CrossFade(animName[16]);
				}
			break;
			case 2:
				if (isMoving){
					anim.CrossFade(animName[1]);
				}else{
					anim.CrossFade(animName[18]);
				}
			break;
			case(3):
			case(8):
				if (isMoving){
					anim.CrossFade(animName[2]);
				}else{
					anim.CrossFade(animName[17]);
				}
			break;
			case(4):
				if (isMoving){
					anim.CrossFade(animName[6]);
				}else{
					anim.CrossFade(animName[19]);
				}
			break;
			case(5):
				if (isMoving){
					anim.CrossFade(animName[8]);
				}else{
					// This group's idle clip starts at once with Play rather than blending in.
					anim.Play(animName[20]);			
				}
			break;
			case(6):
				if (isMoving){
					anim.CrossFade(animName[11]);
				}else{
					anim.CrossFade(animName[21]);
				}
			break;
			// Group 7 plays the same clip whether moving or not.
			case(7):
				if (isMoving){
					anim.CrossFade(animName[14]);
				}else{
					anim.CrossFade(animName[14]);
				}
			break;
			
			}
			
			cameraAudio.WalkOrStop(isMoving);
		}
	}
	
	Vector3 oldPos = Vector3.zero;
	Vector3 lastPos = Vector3.zero;
	/// <summary>
	/// Marker for "no cube hit" in the ray marches; it is far above any grid cell the marches
	/// accept.
	/// </summary>
	Vector3 defBoxPos = new Vector3(0, 1000,0);
	
	Vector3 positionTouch = Vector3.zero;
	
	/// <summary>
	/// Remote copies get no input, so movement is inferred from position change. Example: moving
	/// 0.1 units since the last frame counts as moving, while 0.03 does not. oldPos is updated
	/// every frame, so the test always compares against the previous frame.
	/// </summary>
	void ReturnToRunOthers(){
		bool isMoving = false;
		if ( Vector3.Distance(oldPos, transform.position) > 0.05f ) {
			isMoving = true;
		}
		oldPos = transform.position;
		switch(animType){
			case 1:
				if (isMoving){
					anim.CrossFade(animNameOther[0]);
				}else{
					anim.CrossFade(animNameOther[11]);
				}
			break;
			case 2:
				if (isMoving){
					anim.CrossFade(animNameOther[1]);
				}else{
					anim.CrossFade(animNameOther[12]);
				}
			break;
			case 3:
				if (isMoving){
					anim.CrossFade(animNameOther[1]);
				}else{
					anim.CrossFade(animNameOther[12]);
				}
			break;
			case 4:
				if (isMoving){
					anim.CrossFade(animNameOther[1]);
				}else{
					anim.CrossFade(animNameOther[12]);
				}
			break;
			case 5:
				if (isMoving){
					anim.CrossFade(animNameOther[4]);
				}else{
					anim.CrossFade(animNameOther[13]);
				}
			break;
			case 6:
				if (isMoving){
					anim.CrossFade(animNameOther[1]);
				}else{
					anim.CrossFade(animNameOther[11]);
				}
			break;
			case 7:
				if (isMoving){
					anim.CrossFade(animNameOther[6]);
				}else{
					anim.CrossFade(animNameOther[14]);
				}
			break;
			case 8:
				if (isMoving){
					anim.CrossFade(animNameOther[1]);
				}else{
					anim.CrossFade(animNameOther[13]);
				}
			break;
		}
		
		cameraAudio.WalkOrStop(isMoving);
	}
	
	private GameObject rocketBMFGPrefab;
	public GameObject rocketBMFG;
	private GameObject rocketPrefab;
	public GameObject[] rocket;
	private Transform rocketTransform;
	public delegate void Unhide();
	public event Unhide unhideAvatar;
	
	public void ChangeWeapon(GunDefinition gundef){
		gunSelected = gundef;
	}
	
	bool iAmOtherAndDead = false;
	void IAmOtherAndNotDead(){
		iAmOtherAndDead = false;
	}

	/// <summary>
	/// Sends NetworkShoot to every other copy of this player, so each of them plays the shot sound
	/// locally.
	/// </summary>
	public void ShootOverNetwork(){
		networkView.RPC("NetworkShoot", RPCMode.Others);
	}
	
	[RPC]
	void NetworkShoot(){
		weaponAudio.StartShooting();
	}

	public void RefreshWeaponSound(){
		weaponAudio.RefreshWeaponSound();
	}
	
	public void ShootEmptyWeaponSound(){
		weaponAudio.ChangeWeaponSound("EmptyWeapon");
		weaponAudio.StartShooting();
	}
	
	private GameObject bulletPrefab;
	private GameObject sparkleEffect;
	private	GameObject bulletSpawn;
	private	GameObject spawnEggs;
	private HealthAndDamage hDamage;
	
	private CharacterMotorCS charMotor;
	private FPSInputControl fpsControl;
	private BombPool bombPool;
	private Vector2 crossPos;
	private Touch touch;






	/// <summary>
	/// Enables shooting and then tells the manager to broadcast this player's death.
	/// </summary>
	public void SetCountry(){
		Constants.CAN_SHOOT = true;
		gManager.SendTheOtherPlayersIamDead();
	}
	
	public void ResetCountry(){
		Helpers.GetMainCamera().enabled = true;
	}
	
	/// <summary>
	/// Toggles free camera mode; on leaving it, a player at height 1.6 or lower is lifted to 1.8.
	/// </summary>
	public void FreeCamera(){
		if ( !isFree ) {
			isFree = true;
		} else {
			if ( transform.position.y <= 1.6f ) {
				transform.position = new Vector3(transform.position.x, 1.8f, transform.position.z);
			}
			isFree = false;
		}
	}
	
	public void ResetFreeCameraAfterGame(){
		isFree = false;
	}
	
	public Vector3 GetDrawSpawnPosition(){
		float x = 7;
		float y = 3;
		float z = 7;
		
		// x and z each fall between 4 and 10, and y is always 3.
		x = Random.Range(x - 3, x + 3);
		z = Random.Range(z - 3, z + 3);
		
		return new Vector3(x, y, z);
		
	}
	
	public void SpleggerDead(){
		weaponAudio.ChangeSound("SpleggSmrt");
		weaponAudio.StartShooting();	
	}
	
	public void CameraAudioChangeSound(int level){

		cameraAudio.SetMusicFromAnimControler(level);
	}
	
	/// <summary>
	/// Uses the mesh cached in Awake for remote copies and also hides the weapon holder.
	/// </summary>
	public void HideAvatar(){
		avatarMesh.enabled = false;
		weaponPos.SetActive(false);
	}
	
	/// <summary>
	/// Acts only when something is subscribed to unhideAvatar, and only on a remote copy.
	/// </summary>
	public void UnhideAvatar(){
		if(unhideAvatar != null){
				if(!isMine){
				avatarMesh.enabled = true;
				
				weaponPos.SetActive(true);
			}
		}
	}
}
