/*
 * When the text box gains focus, sets inChat on the GameManager found in Start. Nothing in this
 * class clears it.
 */
using UnityEngine;

public class TextBoxFocus : MonoBehaviour {

    private GameManager gManager;
	// Use this for initialization
	void Start () {
		 gManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

    public void OnGotFocus(dfControl control, dfFocusEventArgs args)
    {
        gManager.inChat = true;
    }

   
}
