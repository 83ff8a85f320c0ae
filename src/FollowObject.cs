/*
 * Keeps the progress bar it sits on over a player: each frame the attached object's position goes
 * through the main camera to a screen point and from there to the GUI's coordinates. A bar whose
 * object is gone switches itself off, so it can be handed out again.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{
	public Camera mainCamera;
	public GameObject attach;

	private dfProgressBar bar;

	void Awake()
	{
		bar = GetComponent<dfProgressBar>();
	}

	void Update()
	{
		if (attach == null) {
			gameObject.SetActive(false);
			return;
		}
		if (mainCamera == null)
			return;
		Vector2 screenPoint = mainCamera.WorldToScreenPoint(attach.transform.position);
		bar.RelativePosition = bar.GetManager().ScreenToGui(screenPoint);
	}
}
