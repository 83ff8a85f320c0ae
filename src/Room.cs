/*
 * Drives one lobby row: assigning HostData fills the name, player-count and location labels and
 * locks the Join button when the room is full. Either join method then passes the host data to the
 * tagged DfManager, and a shared flag lets the row join only once.
 */
using UnityEngine;

public class Room : MonoBehaviour {
	public dfEventBinding btnJoin;					//button Join
	public dfLabel lblroomName;						//label for rrom name
	public dfLabel lblRoomPlayerCount;				//label for player count
	public dfLabel lblRoomServerLocation;			//label for server(brojevi)

	/// <summary>
	/// Setter and getter of hostdata
	/// </summary>
	public HostData RoomHostData {
		set {
			// Every assignment refreshes the labels, so btnJoin and the labels must already be set
			// when HostData is assigned.
			roomHostData = value;										//setting up strings on host data set
			SetStrings();
		} get {
			return roomHostData;
		}
	}

	private HostData roomHostData;									//room host data
	private dfComponentMemberInfo btnDFComponent;

	private bool joined;											//if its joined

	/// <summary>
	/// set up info for room and disables room if it is full
	/// </summary>
	private void SetStrings() {
		// A room counts as full when connected players reach the limit, for example 8 of 8. Its
		// button then gets another sprite and stops taking input, and nothing here turns it back
		// on.
		if (roomHostData.connectedPlayers >= roomHostData.playerLimit) {
			dfButton button = btnJoin.transform.GetComponent<dfButton>();
			button.BackgroundSprite = "dugme_ukljuceno";
			button.IsInteractive = false;
		}

		lblroomName.Text = roomHostData.gameName;							//setting up values
		// Shows the count as "connected/limit", for example "3/8".
		lblRoomPlayerCount.Text = roomHostData.connectedPlayers + "/" + roomHostData.playerLimit;
		lblRoomServerLocation.Text = roomHostData.comment;
	}

	/// <summary>
	/// Sets the df. Dependency na df
	/// </summary>
	/// <param name="component">The df component.</param>
	public void SetdfComponent(dfComponentMemberInfo component){
		btnDFComponent = component;
	}

	/// <summary>
	/// Gets the df component.
	/// </summary>
	/// <returns>The df component.</returns>
	public dfComponentMemberInfo GetdfComponent() {
		return btnDFComponent;
	}

	/// <summary>
	/// Setter and getter for button join
	/// </summary>
	public dfEventBinding BtnJoin {
		get {
			return btnJoin;
		} set {
			btnJoin = value;
		}
	}

	/// <summary>
	/// Event for join 
	/// </summary>
	public void SendDataToDFManager(){
		// Both join methods share this flag, so only the first click on this row, by either path,
		// reaches DfManager.
		if (!joined) {
			joined = true;											//only one click to join	
			// DfManager is looked up by tag on every call rather than cached.
			GameObject.FindGameObjectWithTag("DFManager").GetComponent<DfManager>().JoinTeam(roomHostData);					//method for joining team
		}
	}

	public void SendDataToDFManagerLocal(){
		if (!joined) {
			joined = true;											//only one click to join	
			GameObject.FindGameObjectWithTag("DFManager").GetComponent<DfManager>().JoinTeamLocal(roomHostData);					//method for joining team
		}
	}
}
