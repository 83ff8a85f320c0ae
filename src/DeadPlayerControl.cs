/*
 * Steers a dead player's body with the touch joystick while this object, a child of that body,
 * serves as its camera. Awake hands the parent body and this camera to every CameraControl in the
 * scene. Each frame, shaped stick input, rotated by this object's rotation, pushes the parent's
 * rigidbody unless the probe point leaves the allowed box; otherwise the body is halted. The first
 * child's Animation plays "move" while pushing and stops when halted.
 */
using UnityEngine;

public class DeadPlayerControl : MonoBehaviour
{
    private Vector3 inputMoveDirection;
    public string joystickID = "LeftJoystick";
    public float h;
    public float v;
    private Vector3 directionVector;
    private float directionLength;
    private float moveSpeed = 20f;
    private Transform deathPlayer;
    private Transform camera;
    private Animation handAnim;
	// Use this for initialization
	void Awake ()
    {
        deathPlayer = transform.parent.transform;
        camera = transform;
        handAnim = transform.GetChild(0).GetComponent<Animation>();

        CameraControl[] cameraControls = FindObjectsOfType<CameraControl>();
        foreach(CameraControl cameraControl in cameraControls)
        {
            cameraControl.SetDeadMode(deathPlayer, camera);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Joystick.
        Vector2 dfTouchJoystickPosition = dfTouchJoystick.GetJoystickPosition(joystickID);
        h = dfTouchJoystickPosition.x;
        v = dfTouchJoystickPosition.y;

        // Control move
        directionVector = new Vector3(h, 0f, v);

        if (directionVector != Vector3.zero)
        {
            // The direction is kept, but the length is clamped to 1 and squared: stick (0.3, 0.4)
            // has length 0.5, which becomes 0.25, giving (0.15, 0, 0.2).
            directionLength = directionVector.magnitude;
            directionVector = directionVector / directionLength;
            directionLength = Mathf.Min(1f, directionLength);
            directionLength = directionLength * directionLength;
            directionVector = directionVector * directionLength;
        }

        inputMoveDirection = transform.rotation * directionVector;

        // The probe is one full input vector ahead of the body, not the distance moved this frame.
        if (inputMoveDirection != Vector3.zero && IsIn(deathPlayer.transform.position + inputMoveDirection))
        {
            deathPlayer.rigidbody.AddForce(inputMoveDirection * moveSpeed);

            if(!handAnim.isPlaying)
            {
                handAnim.Play("move");
            }
        }
        else
        {
            deathPlayer.rigidbody.velocity = Vector3.zero;

            if (handAnim.isPlaying)
            {
                handAnim.Stop();
            }
        }
	}

    private bool IsIn(Vector3 pos)
    {
        bool isIn = true;
        // Only x, z and the top are bounded; there is no lower limit on y.
        if (pos.x < -120F || pos.x > 120F || pos.z < -120F || pos.z > 120F || pos.y > 90F)
        {
            isIn = false;
        }

        return isIn;
    }
}
