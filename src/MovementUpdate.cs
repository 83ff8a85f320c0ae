/*
 * The owner sends its position and rotation to the other copies of this player by RPC. It sends
 * once at start and again whenever it moves 0.1 units or turns 1 degree from the last sent value.
 * Remote copies disable their Update and only apply what they receive.
 */
using UnityEngine;

public class MovementUpdate : MonoBehaviour {

    private Vector3     lastPosition;
    private Quaternion  lastRotation;
    
    private Transform   myTransform;
    
    private void Start(){
       if ( networkView.isMine ){
       		myTransform = transform;
			networkView.RPC("updateMovement", RPCMode.Others, myTransform.position, myTransform.rotation);
       }else {
           enabled = false;
       }
	}
	
    private void Update () {
       // Distance is measured from the last sent position, so small steps add up. For example, two
       // 0.06 moves trigger a send on the second one.
       if ( Vector3.Distance(myTransform.position, lastPosition) >= .1 ) {
           lastPosition = myTransform.position;
           networkView.RPC("updateMovement", RPCMode.Others, myTransform.position, myTransform.rotation);
       }
       if ( Quaternion.Angle(myTransform.rotation,lastRotation) >= 1.0f ) {
           lastRotation = myTransform.rotation;
           networkView.RPC("updateMovement", RPCMode.Others, myTransform.position, myTransform.rotation);
       }
	}
	
	[RPC]
	void updateMovement(Vector3 newPosition, Quaternion newRotation){
		
			transform.position = newPosition;
			transform.rotation = newRotation;
		
	}
}
