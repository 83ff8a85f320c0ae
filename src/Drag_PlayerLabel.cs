/*
 * Lets a player drag only their own name label between team panels. OnDragStart checks that the
 * label belongs to the local network player and shows the drag cursor. OnDragEnd reparents the
 * label into the target scroll panel, picks the team from that panel's name and sends it through
 * the GameManager that SetPlayerName stored.
 */
using UnityEngine;


public class Drag_PlayerLabel:MonoBehaviour
{
	public string lblPlayerName;
	public dfLabel _label;

	private GameManager gManager;
	
	[HideInInspector] public int netPlayer;
	public bool canDestroy = true;
	
	public Drag_PlayerLabel(){}

	public void OnDragStart(dfControl source, dfDragEventArgs args)
	{
		// The local player's id is parsed from its string form, so only a label whose netPlayer
		// equals that id starts a drag.
		if (this.netPlayer == int.Parse(Network.player.ToString())) 
		{
			canDestroy = false;
			this.lblPlayerName = _label.Text;
			args.Data = this;
			args.State = dfDragDropState.Dragging;
			args.Use();
			Drag_Cursor.Show(this, args.Position);
		}
	}

	public void OnDragEnd(dfControl source, dfDragEventArgs args)
	{
		Drag_Cursor.Hide();
		
		if (args.Target is dfScrollPanel)
		{
			canDestroy = true;
			source.transform.parent = args.Target.transform; 
			source.Width = (args.Target as dfScrollPanel).Width;

			// This reads the parent after the reparent above, so it is the target panel's name:
			// red gives team 1, blue gives 2 and any other panel gives 0.
			if (this.transform.parent.name == "spnlRedTeam") 
			{
				Constants.TEAM_PLAYER = 1;
				source.Width = (args.Target as dfScrollPanel).Width;
			}
			else if (this.transform.parent.name == "spnlBlueTeam")
			{
				Constants.TEAM_PLAYER = 2;
			}
			else 
			{
				Constants.TEAM_PLAYER = 0;
			}
			canDestroy = true;
			
			// gManager is only assigned in SetPlayerName, so that call must come before any drop
			// onto a panel.
			gManager.ChangeTeam(netPlayer, Constants.TEAM_PLAYER);
			
		}
		if (args.State == dfDragDropState.Dropped)
		{
			this.lblPlayerName = "proba";
		}
	}

	public void OnDragDrop(dfControl source, dfDragEventArgs args)
	{
		
		if (args.Data is Drag_PlayerLabel)
		{
			Drag_PlayerLabel data = (Drag_PlayerLabel)args.Data;
			lblPlayerName = data.lblPlayerName;
			args.State = dfDragDropState.Dropped;
			args.Use();
		}
	}
	
	public void SetPlayerName(GameManager agameManager, string playerName, int aNetPlayer)
	{
		gManager = agameManager;
		netPlayer = aNetPlayer;
		lblPlayerName = playerName;
		_label.Text = playerName;
	}
}
