/*
 * Turns the menu background about its local up axis.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour {

	/// <summary>
	/// Adds Time.deltaTime degrees each frame, so one degree per second.
	/// </summary>
	void Update () {
		//rotativna scena background
		transform.Rotate(Vector3.up, Time.deltaTime);
	}
}
