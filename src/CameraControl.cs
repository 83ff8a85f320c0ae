/*
 * Turns the view of a dead player. After SetDeadMode each frame the right joystick turns the dead
 * player's body about y (left and right) and its camera about x (up and down).
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public string joystickID = "RightJoystick";
	/// <summary>
	/// Degrees per second at full joystick.
	/// </summary>
	public float turnSpeed = 90f;

	private Transform deathPlayer;
	private Transform deathCamera;

	public void SetDeadMode(Transform deathPlayer, Transform camera)
	{
		this.deathPlayer = deathPlayer;
		deathCamera = camera;
	}

	void Update()
	{
		if (deathPlayer == null || deathCamera == null)
			return;
		Vector2 look = dfTouchJoystick.GetJoystickPosition(joystickID);
		deathPlayer.Rotate(Vector3.up, look.x * turnSpeed * Time.deltaTime);
		deathCamera.Rotate(Vector3.right, -look.y * turnSpeed * Time.deltaTime);
	}
}
