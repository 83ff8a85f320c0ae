/*
 * Hides the flash at start. While it is active, every frame scales it to a random size between
 * 10.5 and 31.5 and rolls it to a random angle from 0 to 90 degrees about z.
 */
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour {
	
	//things we wanna animate is rotation and size!
	float scaleParam = 10.5f;
	Vector3 scaleVector = Vector3.one;
	
	void Start () {
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = scaleVector*Random.Range(scaleParam, scaleParam*3);
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, Random.Range(0f,90f));
	}
}
