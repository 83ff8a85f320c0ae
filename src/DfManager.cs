/*
 * The lobby's manager, on the object tagged DFManager in level 0. Its public handlers serve the
 * lobby's controls: quick play, the deathmatch or cooperative mode, the password search and create,
 * single player and the name box. ServerControl calls back into it to list password rooms as Room
 * rows and to join or host a room. Every way into a game saves the name and loads level 1 through
 * the splash screen. A room holds six players, so its host takes five connections.
 */
using UnityEngine;

public class DfManager : MonoBehaviour
{
	public CameraAudioMainMenu cm;
	public ServerControl serverControl;
	public SplashScreen splashScreen;
	public dfTextbox txtName;
	public dfTextbox txtPassword;
	public dfLabel lblMode;
	/// <summary>
	/// Password rooms are listed here as copies of roomTemplate, a row with a Room component.
	/// </summary>
	public dfScrollPanel roomList;
	public GameObject roomTemplate;

	private const int maxPlayers = 6;
	private const int tableNumber = 1;
	/// <summary>
	/// Set once a join or create is under way, so the lobby starts only one.
	/// </summary>
	private bool busy;

	private ServerControl Server {
		get {
			if (serverControl == null)
				serverControl = FindObjectOfType<ServerControl>();
			return serverControl;
		}
	}

	void Start()
	{
		if (PlayerPrefs.HasKey("playerName"))
			txtName.Text = PlayerPrefs.GetString("playerName");
		ShowMode();
	}

	/// <summary>
	/// Quick play: joins a room of table 1 with a free slot, or hosts one when there is none.
	/// </summary>
	public void OnPlayClick()
	{
		if (busy)
			return;
		busy = true;
		Click();
		SaveName();
		Server.GetActiveRoomsGlobal(tableNumber);
	}

	public void OnDeathMatchClick()
	{
		Click();
		Constants.DEATHMATCH = true;
		ShowMode();
	}

	public void OnCooperativeClick()
	{
		Click();
		Constants.DEATHMATCH = false;
		ShowMode();
	}

	/// <summary>
	/// Lists the rooms registered under the typed password.
	/// </summary>
	public void OnSearchClick()
	{
		Click();
		ClearRoomList();
		Server.GetActiveRoomsLocal(txtPassword.Text);
	}

	/// <summary>
	/// Hosts a room under the typed password.
	/// </summary>
	public void OnCreateClick()
	{
		if (busy)
			return;
		busy = true;
		Click();
		Server.CreateRoomLocal(txtPassword.Text, SaveName(), maxPlayers, tableNumber);
		LoadGame(false);
	}

	public void OnSinglePlayerClick()
	{
		if (busy)
			return;
		busy = true;
		Click();
		Constants.DEATHMATCH = true;
		ShowMode();
		Server.CreateRoomSinglePlayer(SaveName(), tableNumber);
		LoadGame(true);
	}

	/// <summary>
	/// The name box's change handler; every way into a game saves the name as well.
	/// </summary>
	public void OnNameChanged()
	{
		SaveName();
	}

	/// <summary>
	/// Joins the room quick play found.
	/// </summary>
	public void JoinTeam(HostData host)
	{
		Server.SetHostData(host);
		LoadGame(false);
	}

	/// <summary>
	/// Joins a password room picked from the room list.
	/// </summary>
	public void JoinTeamLocal(HostData host)
	{
		if (busy)
			return;
		busy = true;
		SaveName();
		Server.SetHostData(host);
		LoadGame(false);
	}

	/// <summary>
	/// Quick play found no free room: hosts a new one.
	/// </summary>
	public void TeamFromGlobalRooms()
	{
		Server.CreateRoomGlobal(SaveName(), maxPlayers, tableNumber);
		LoadGame(false);
	}

	public void AddRoomToListLocal(HostData host)
	{
		GameObject row = (GameObject)Instantiate(roomTemplate);
		row.SetActive(true);
		dfControl control = row.GetComponent<dfControl>();
		roomList.AddControl(control);
		control.IsVisible = true;
		row.GetComponent<Room>().RoomHostData = host;
	}

	private void ClearRoomList()
	{
		while (roomList.Controls.Count > 0) {
			dfControl currControl = roomList.Controls[0];
			roomList.RemoveControl(currControl);
			Destroy(currControl.gameObject);
		}
	}

	private void LoadGame(bool singlePlayer)
	{
		PlayerPrefs.SetInt("SPlayer", singlePlayer ? 1 : 0);
		splashScreen.StartSplash(1);
	}

	/// <summary>
	/// Saves the typed name for the game level; an empty box gives "Player".
	/// </summary>
	private string SaveName()
	{
		string name = txtName.Text.Trim();
		if (name == string.Empty)
			name = "Player";
		PlayerPrefs.SetString("playerName", name);
		return name;
	}

	private void ShowMode()
	{
		if (lblMode != null)
			lblMode.Text = Constants.DEATHMATCH ? "Deathmatch" : "Cooperative";
	}

	private void Click()
	{
		if (cm != null)
			cm.Play();
	}
}
