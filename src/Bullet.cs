/*
 * Holds a reference to a Rigidbody set in the inspector.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public Rigidbody holle;
}
