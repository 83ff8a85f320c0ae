/*
 * Starts a level when the player walks into a door trigger. The door object's name, Vrata1 to
 * Vrata11, selects the level number passed to CreateLevel on the scene's SpleggGameManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortalSplegg : MonoBehaviour {
	static Dictionary<string,int> hg;

	void OnTriggerEnter (Collider other) {
		
		// Only colliders tagged Player count; a door with any other name falls to the default case
		// and nothing happens.
		if (other.transform.tag == "Player")
		{
			switch (transform.name)
			{		
			case "Vrata1":
				FindObjectOfType<SpleggGameManager>().CreateLevel(1);
				break;
			case "Vrata2":
				FindObjectOfType<SpleggGameManager>().CreateLevel(2);
				break;
			case "Vrata3":
				FindObjectOfType<SpleggGameManager>().CreateLevel(3);
				break;
			case "Vrata4":
				FindObjectOfType<SpleggGameManager>().CreateLevel(4);
				break;
			case "Vrata5":
				FindObjectOfType<SpleggGameManager>().CreateLevel(5);
				break;
			case "Vrata6":
				FindObjectOfType<SpleggGameManager>().CreateLevel(6);
				break;
			case "Vrata7":
				FindObjectOfType<SpleggGameManager>().CreateLevel(7);
				break;
			case "Vrata8":
				FindObjectOfType<SpleggGameManager>().CreateLevel(8);
				break;
			case "Vrata9":
				FindObjectOfType<SpleggGameManager>().CreateLevel(9);
				break;
			case "Vrata10":
				FindObjectOfType<SpleggGameManager>().CreateLevel(10);
				break;
			case "Vrata11":
				FindObjectOfType<SpleggGameManager>().CreateLevel(11);
				break;
			default:
				break;
			}		
		}
	}
}
