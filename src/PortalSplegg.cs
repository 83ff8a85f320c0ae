using UnityEngine;
using System.Collections.Generic;

using UnityEngine;

public class PortalSplegg : MonoBehaviour {
	static Dictionary<string,int> hg;

	void OnTriggerEnter (Collider other) {
		
		if (other.transform.tag == "Player")
		{
			switch (transform.name)
			{		
			case "Vrata1":
				SpleggGameManager scr1 = FindObjectOfType<SpleggGameManager>();
				scr1.CreateLevel(1);
				break;
			case "Vrata2":
				SpleggGameManager scr2 = FindObjectOfType<SpleggGameManager>();
				scr2.CreateLevel(2);
				break;
			case "Vrata3":
				SpleggGameManager scr3 = FindObjectOfType<SpleggGameManager>();
				scr3.CreateLevel(3);
				break;
			case "Vrata4":
				SpleggGameManager scr4 = FindObjectOfType<SpleggGameManager>();
				scr4.CreateLevel(4);
				break;
			case "Vrata5":
				SpleggGameManager scr5 = FindObjectOfType<SpleggGameManager>();
				scr5.CreateLevel(5);
				break;
			case "Vrata6":
				SpleggGameManager scr6 = FindObjectOfType<SpleggGameManager>();
				scr6.CreateLevel(6);
				break;
			case "Vrata7":
				SpleggGameManager scr7 = FindObjectOfType<SpleggGameManager>();
				scr7.CreateLevel(7);
				break;
			case "Vrata8":
				SpleggGameManager scr8 = FindObjectOfType<SpleggGameManager>();
				scr8.CreateLevel(8);
				break;
			case "Vrata9":
				SpleggGameManager scr9 = FindObjectOfType<SpleggGameManager>();
				scr9.CreateLevel(9);
				break;
			case "Vrata10":
				SpleggGameManager scr10 = FindObjectOfType<SpleggGameManager>();
				scr10.CreateLevel(10);
				break;
			case "Vrata11":
				SpleggGameManager scr11 = FindObjectOfType<SpleggGameManager>();
				scr11.CreateLevel(11);
				break;
			default:
				break;
			}		
		}
	}
}
