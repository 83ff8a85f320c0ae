/*
 * The in-game chat on ServerCore. ServerControl keeps it disabled until ShowChat. While enabled,
 * OnGUI draws the last lines received, a text field and a Send button; Send passes
 * "playerName: text" to every peer through ServerCore's NetworkView, and each peer appends it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommunicationWindow : MonoBehaviour
{
	/// <summary>
	/// Set by the local player's HealthAndDamage.
	/// </summary>
	public string playerName = string.Empty;
	public int linesShown = 8;

	private List<string> lines = new List<string>();
	private string text = string.Empty;

	void OnGUI()
	{
		int first = Mathf.Max(0, lines.Count - linesShown);
		int y = 10;
		for (int i = first; i < lines.Count; i++) {
			GUI.Label(new Rect(10, y, 300, 20), lines[i]);
			y += 20;
		}
		text = GUI.TextField(new Rect(10, y, 220, 25), text);
		if (GUI.Button(new Rect(235, y, 75, 25), "Send") && text != string.Empty) {
			networkView.RPC("ReceiveChatLine", RPCMode.All, playerName + ": " + text);
			text = string.Empty;
		}
	}

	[RPC]
	void ReceiveChatLine(string line)
	{
		lines.Add(line);
	}
}
