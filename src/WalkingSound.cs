/*
 * Trigger volumes change the footstep sound on CameraAudio when the local shooter enters them,
 * using the trigger object's own name as the surface name. WalkingSoundSpace also switches back to
 * "metal" when the shooter leaves, and WalkingSoundTrigger does not.
 */
using UnityEngine;

public class WalkingSoundSpace  : MonoBehaviour 
{
	GameObject thePlayer  = null;


	void OnTriggerEnter( Collider other ) 
	{
		// The shooter is looked up on the first contact and then kept for later contacts.
		if( thePlayer == null )
		{
			thePlayer = Helpers.GetShooter ();
		}

		if( other.gameObject == thePlayer )
		{		
			Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk( transform.name );
		}
	}




	void OnTriggerExit ( Collider other )
	{
		if( thePlayer == null )
		{
			thePlayer = Helpers.GetShooter ();
		}

		if( other.gameObject == thePlayer )
		{		
			Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk( "metal" );
		}
	}

}

public class WalkingSoundTrigger : MonoBehaviour 
{
	GameObject thePlayer = null;

	void OnTriggerEnter( Collider other ) 
	{
		if( thePlayer == null )
			thePlayer = Helpers.GetShooter ();

		if( other.gameObject == thePlayer )
		{		
			Helpers.GetMainCameraGO().GetComponent<CameraAudio>().ChangeWalk( transform.name );
		}
	}

}
