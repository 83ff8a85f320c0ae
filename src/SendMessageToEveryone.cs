/*
 * Clears the chat text box and gives it focus again after a click, but only when a GameManager was
 * found.
 */
using UnityEngine;

/// <summary>
/// Send message to everyone.
/// </summary>
public class SendMessageToEveryone : MonoBehaviour {
	/// <summary>
	/// The g manager.
	/// </summary>
	private GameManager gManager;
	public dfTextbox textBox;

	/// <summary>
	/// Pronalazi game manager na sceni
	/// </summary>
	void OnEnable(){
		// Runs on every enable. If no object carries the "manager" tag, gManager keeps its earlier
		// value.
		GameObject manager = GameObject.FindGameObjectWithTag("manager");
		if(manager != null) {
			gManager = manager.GetComponent<GameManager>();
		}
	}
	// Pushanje na dugme znaci da je manager dostupan
	public void OnMouseUp(dfControl control, dfMouseEventArgs mouseEvent){
		// Without a GameManager the click does nothing, and the text stays in the box.
		if(gManager != null) {
			///Nakon slanja poruke texboks se brise
			textBox.Text = string.Empty;
			textBox.Focus();
		}
	}
}
