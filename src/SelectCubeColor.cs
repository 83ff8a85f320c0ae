/*
 * A DF-GUI button for one block: SetData must run before any click, because it sets the sprite
 * name and the id that OnClick sends to GameManager.
 */
using UnityEngine;

public class SelectCubeColor : MonoBehaviour {

	GameManager gManager;
	int id;
	
	public void SetData (GameManager gMan, int idCube) {
		gManager = gMan;
		id = idCube;
		transform.GetComponentInChildren<dfSprite>().SpriteName = idCube.ToString();
	}
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		gManager.SelectedBlock(id);
	}
}
