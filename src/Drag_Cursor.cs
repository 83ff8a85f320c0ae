/*
 * Keeps one shared dfLabel that follows the mouse while a player name is dragged. Start must run
 * before the static Show, Hide or SetPosition calls, because they all use the static label that
 * Start sets.
 */
using UnityEngine;


public class Drag_Cursor:MonoBehaviour
{
	private static dfLabel _label;
	public Drag_Cursor()
	{

	}
	public void Start()
	{
		_label = GetComponent<dfLabel> ();
		_label.IsVisible = false;
	}
	public void Update(){
		if(_label.IsVisible){
			SetPosition(Input.mousePosition);
		}
	}
	
	public static void Show(Drag_PlayerLabel item, Vector2 Position){
		SetPosition(Position);
		_label.IsVisible=true;
		_label.BringToFront();
		_label.Text = item.lblPlayerName;
	}
	
	public static void Hide(){
		
		_label.IsVisible = false;
	}
	
	public static void SetPosition(Vector2 position){
		position = _label.GetManager().ScreenToGui(position);
		// Subtracting half the label size centres the label on the pointer instead of putting its
		// top-left corner there.
		_label.RelativePosition = (position-_label.Size*.5f);
	}

}
