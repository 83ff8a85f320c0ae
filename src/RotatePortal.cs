/*
 * Spins at 60 degrees per second around its local forward axis, and when touched moves only the
 * object Helpers.GetShooter returns to one of the listed points.
 */
using UnityEngine;

public class RotatePortal : MonoBehaviour
{
	public Transform[] whereToPlaces;

	
	// Update is called once per frame
	void Update ()
	{
		this.transform.Rotate(Vector3.forward * 60.0f * Time.deltaTime);	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			if(Helpers.GetShooter() == other.gameObject)
				other.gameObject.transform.position = whereToPlaces[Random.Range(0, whereToPlaces.Length)].position;
		}
	}
}
