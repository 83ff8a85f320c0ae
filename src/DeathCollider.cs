/*
 * Kill zone trigger: the local shooter is stopped, records itself as attacker and is moved to
 * (1000,1000,1000). Other players' avatars are hidden. Objects tagged Hole are stopped and
 * deactivated.
 */
using UnityEngine;

public class DeathCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			
			// Only the copy matching Helpers.GetShooter is moved; for remote copies their own
			// owner does that.
			if(other.gameObject == Helpers.GetShooter()){	
				other.rigidbody.velocity = Vector3.zero;
				other.GetComponent<HealthAndDamage>().myAttacker = other.gameObject.name;
				other.gameObject.transform.position = new Vector3(1000, 1000, 1000);
			}else{
				other.GetComponent<AnimationController>().HideAvatar();
			}
		}
		
		if(other.tag == "Hole"){
			if(other.GetComponent<Rigidbody>() != null){
				other.rigidbody.velocity = Vector3.zero;
			}
			
			other.gameObject.SetActive(false);
		}
	}
}
