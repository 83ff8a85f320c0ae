/*
 * Deactivates its own object three seconds after each time it is enabled.
 */
using UnityEngine;

public class BulletHole : MonoBehaviour
{
	void OnEnable()
	{
		Invoke("HideMe", 3);
	}

	void HideMe()
	{
		this.gameObject.SetActive (false);
	}
}
