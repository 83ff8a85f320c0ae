/*
 * Flies a free player's object with the touch joystick by moving its transform directly, at up to
 * 5 units per second. Each frame, the camera's tilt picks the plane: the horizontal x-z plane when
 * tilted past the threshold, otherwise the vertical x-y plane, both relative to this object's
 * rotation. A move is taken only when a point one full input vector ahead stays inside limits
 * chosen by the build version.
 */
using UnityEngine;

public class FreePlayerControl : MonoBehaviour
{
    private bool changeDirection;
    private float angle;
    private Vector3 inputMoveDirection;
    public string joystickID = "LeftJoystick";
    public float h;
    public float v;
    private Vector3 directionVector;
    private float directionLength;
    private float moveSpeed = 20f;
    private GameObject camera;
    
	// Use this for initialization
	void Awake ()
    {
        camera = Helpers.GetMainCameraGO();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // This is the x component of the camera's local rotation quaternion, not degrees; for a
        // pure pitch, 0.35 is about 41 degrees. Exactly 0.35 meets the first test, so it selects
        // the horizontal plane.
        angle = camera.transform.localRotation.x;

        if (angle >= 0.35f)
            changeDirection = true;
        else if (angle <= 0.35f)
            changeDirection = false;

        // Joystick.
        Vector2 dfTouchJoystickPosition = dfTouchJoystick.GetJoystickPosition(joystickID);
        h = dfTouchJoystickPosition.x;
        v = dfTouchJoystickPosition.y;      

        // Control move
        if(changeDirection)
        {
            directionVector = new Vector3(h, 0f, v);

            if (directionVector != Vector3.zero)
            {
                // The direction is kept and the length, clamped to 1, is squared, so a half-tilted
                // stick moves at a quarter of full speed.
                directionLength = directionVector.magnitude;
                directionVector = directionVector / directionLength;
                directionLength = Mathf.Min(1f, directionLength);
                directionLength = directionLength * directionLength;
                directionVector = directionVector * directionLength;
            }

            inputMoveDirection = transform.rotation * directionVector;

            if (inputMoveDirection != Vector3.zero && IsIn(transform.position + inputMoveDirection))
            {
                transform.position = new Vector3(transform.position.x + inputMoveDirection.x * Time.deltaTime * 5f, transform.position.y + inputMoveDirection.y * Time.deltaTime * 5f, transform.position.z + inputMoveDirection.z * Time.deltaTime * 5f);
            }
        }
        else if(!changeDirection)
        {
            directionVector = new Vector3(h, v, 0f);

            if (directionVector != Vector3.zero)
            {
                directionLength = directionVector.magnitude;
                directionVector = directionVector / directionLength;
                directionLength = Mathf.Min(1f, directionLength);
                directionLength = directionLength * directionLength;
                directionVector = directionVector * directionLength;
            }

            inputMoveDirection = transform.rotation * directionVector;

            if (inputMoveDirection != Vector3.zero && IsIn(transform.position + inputMoveDirection))
            {
                transform.position = new Vector3(transform.position.x + inputMoveDirection.x * Time.deltaTime * 5f, transform.position.y + inputMoveDirection.y * Time.deltaTime * 5f, transform.position.z + inputMoveDirection.z * Time.deltaTime * 5f);
            }
        }  
	}

    private bool IsIn(Vector3 pos)
    {
        float x = 0.0f, z = 0.0f;

        // Versions 1 and 2, and any unlisted value, share the 22/17 limits; version 3 widens them
        // to 42/31.
        switch (Constants.BUILD_IT_VERSION)
        {
            case 1:
            case 2:
                x = 22.0f;
                z = 17.0f;
                break;
            case 3:
                x = 42.0f;
                z = 31.0f;
                break;
            default:
                x = 22.0f;
                z = 17.0f;
                break;
        }

        bool isIn = true;
        // The first limit caps both x and z and the second caps height, with fixed lower limits;
        // for version 3, x and z lie in [-2.3, 42] and y in [0.3, 31].
        if (pos.x < -2.3f || pos.x > x || pos.z < -2.3 || pos.z > x || pos.y > z || pos.y < 0.3f)
        {
            isIn = false;
        }

        return isIn;
    }
}
