/*
 * Disables jumping on the local shooter's CharacterMotorCS while it stays inside the trigger, and
 * turns it back on when it leaves; other players are ignored.
 */
using UnityEngine;

public class DontJump : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if ( other.tag == "Player" ) {
			if ( other.gameObject == Helpers.GetShooter() ) {
				other.GetComponent<CharacterMotorCS>().jumping.enabled = false;	
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if ( other.tag == "Player" ) {
			if ( other.gameObject == Helpers.GetShooter() ) {
				other.GetComponent<CharacterMotorCS>().jumping.enabled = true;
			}
		}
	}
}
