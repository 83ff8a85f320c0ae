/*
 * Moves the local player across a cube grid from the touch joystick, stepping, falling and jumping
 * by reading cube ids at sampled points rather than by physics collisions. Update turns the stick
 * into a direction relative to this object's rotation and passes it to CtrlMove, or passes a
 * straight-down probe when idle. CtrlMove maps points around groundGroundPos to grid cells through
 * the shared longiLati and moves the transform directly. Jump only arms the jumpBool and jumpUp
 * state; later frames carry out the rise and the landing.
 */
using UnityEngine;

public class FPSInputControl : MonoBehaviour
{
    private Vector3 inputMoveDirection;
    public string joystickID = "LeftJoystick";
    private bool isGrounded;
    private bool motorEnabled;
    private bool walkThrough;
    public float gravitySpeed = 10f;
    private float elevatingDistance = 0.6f;
    private float targetHeight;
    private float up = 0.01f;
    private float fallingSpeed = 300f;
    private float moveSpeed = 6000f;
    private float h;
    private float v;
    private int idGroundGround;
    private LongiLati longiLati;
    private GameManager gHud;
    private Vector3 builderPos;
    private Vector3 centar;
    private Vector3 checkPos;
    private Vector3 directionVector;
    [System.NonSerialized]
    public Vector3 topCubePos;
    [HideInInspector]
    public bool jumpBool;
    public bool jumpUp;
    private float startJumpTime;
    public bool noBox;
    public Transform top;
    public Transform groundGroundPos;
    private bool isOnGround;
    public int i;
    private float directionLength;

    private float defaultYCameraWater;

    private void Awake()
    {
        // On a networked object, only the owner keeps this script running. Without a networkView,
        // longiLati is not created here, so AddWorld must run before the first Update reaches
        // CtrlMove.
        if (networkView != null)
        {
            if (networkView.isMine)
            {
                longiLati = new LongiLati();
                gHud = FindObjectOfType<GameManager>();
            }
            else
            {
                this.enabled = false;
            }
        }
        else
        {
            gHud = FindObjectOfType<GameManager>();
        }
    }

    public bool IsMoving()
    {
        if (directionVector != Vector3.zero)
            return true;
        else
            return false;
    }

    public void StopForDrivening()
    {
        rigidbody.velocity = Vector3.zero;
    }

    public void AddWorld()
    {
        longiLati = new LongiLati();
    }

    void Update()
    {
        // Joystick.
        Vector2 dfTouchJoystickPosition = dfTouchJoystick.GetJoystickPosition(joystickID);
        h = dfTouchJoystickPosition.x;
        v = dfTouchJoystickPosition.y;


        // Idle frames still call CtrlMove with a downward direction, so falling, landing and the
        // jump reset keep running; only the x and z of that direction are used for lookups.
        if (h == 0 && v == 0 && !Input.GetButton("Jump") && !jumpBool)
        {
            directionVector = Vector3.zero;
            CtrlMove(-Vector3.up);
        }
        else
        {
            directionVector = new Vector3(h, 0f, v);

            if (directionVector != Vector3.zero)
            {
                // Get the length of the directon vector and then normalize it
                // Dividing by the length is cheaper than normalizing when we already have the length anyway
                directionLength = directionVector.magnitude;
                // Example: stick (0.3, 0.4) has length 0.5, squared to 0.25, giving (0.15, 0,
                // 0.2); a stick at full tilt stays at length 1.
                directionVector = directionVector / directionLength;

                // Make sure the length is no bigger than 1
                directionLength = Mathf.Min(1f, directionLength);

                // Make the input vector more sensitive towards the extremes and less sensitive in the middle
                // This makes it easier to control slow speeds when using analog sticks
                directionLength = directionLength * directionLength;

                // Multiply the normalized direction vector by the modified length
                directionVector = directionVector * directionLength;
            }

            inputMoveDirection = transform.rotation * directionVector;

            if (jumpBool)
            {
                // During the rise, Vector3.up is added until the transform reaches targetHeight
                // set by Jump; then jumpUp clears and CtrlMove's airborne branch brings the player
                // down.
                if (jumpUp)
                {
                    if (transform.position.y < targetHeight)
                    {
                        CtrlMove(inputMoveDirection + Vector3.up);
                    }
                    else
                    {
                        jumpUp = false;
                    }
                }
                else
                {
                    CtrlMove(inputMoveDirection);
                }
            }
            else
            {
                CtrlMove(inputMoveDirection);
            }
        }
    }

    /// <summary>
    /// Samples four grid cells: the one under groundGroundPos, and three one direction step ahead
    /// at heights 0.15, 1.2 and 2.2. A cell id of 0 counts as empty.
    /// </summary>
    private void CtrlMove(Vector3 direction)
    {
        longiLati.SetNoPhzx(groundGroundPos.position.x, groundGroundPos.position.y, groundGroundPos.position.z);
        int idPodloge = Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z);


        longiLati.SetNoPhzx(groundGroundPos.position.x + direction.x, groundGroundPos.position.y + 0.15f, groundGroundPos.position.z + direction.z);
        int idNaprijed = Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z);

        longiLati.SetNoPhzx(groundGroundPos.position.x + direction.x, groundGroundPos.position.y + 1.2f, groundGroundPos.position.z + direction.z);
        int idNaprijedBox = Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z);

        longiLati.SetNoPhzx(groundGroundPos.position.x + direction.x, groundGroundPos.position.y + 2.2f, groundGroundPos.position.z + direction.z);
        int idNaprijedTop = Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z);

        if (jumpUp)
        {
            // While rising, up grows by deltaTime until it passes elevatingDistance and is added
            // whole to y each frame, while horizontal motion is scaled at 5 units per second.
            if (up <= elevatingDistance)
            {
                up += Time.deltaTime;
            }

            transform.position = new Vector3(transform.position.x + direction.x * Time.deltaTime * 5f, transform.position.y + up, transform.position.z + direction.z * Time.deltaTime * 5f);

        }
        else if (Walkable(idPodloge))
        {
            isOnGround = false;
            MotorEnabled(false);
            if (!jumpBool)
            {
                if (Walkable(idNaprijed))
                {
                    // up decreases by deltaTime until it passes -0.9, so the drop per frame builds
                    // up to about 0.9 units.
                    if (up >= -0.9f)
                    {
                        up -= Time.deltaTime;
                    }

                    transform.position = new Vector3(transform.position.x + direction.x * Time.deltaTime * 5f, transform.position.y + up, transform.position.z + direction.z * Time.deltaTime * 5f);
                }
                else
                {
                    // If the cell ahead at foot height is solid, the player is not moved into it
                    // and only a downward force is applied.
                    rigidbody.AddForce(-Vector3.up * Time.deltaTime * moveSpeed);
                }
            }
            else
            {
                if (up >= -0.9)
                {
                    up -= Time.deltaTime;
                }

                transform.position = new Vector3(transform.position.x + direction.x * Time.deltaTime * 5f, transform.position.y + up, transform.position.z + direction.z * Time.deltaTime * 5f);
            }

        }
        else
        {
            // Standing on a solid cell resets up to its starting 0.01, marks the player grounded,
            // which Jump requires, and ends any jump.
            up = 0.01f;
            isOnGround = true;
            MotorEnabled(false);

            if (jumpBool)
            {
                jumpBool = false;
            }

            // Movement needs the cell ahead at 1.2 to be empty; if it is solid, nothing moves.
            if (Walkable(idNaprijedBox))
            {
                if (!Walkable(idNaprijed))
                {
                    // A solid cell ahead at foot height with space above it is climbed at once:
                    // the player is placed one step ahead, 1.2 above the ground point.
                    transform.position = new Vector3(groundGroundPos.position.x + direction.x, groundGroundPos.position.y + 1.2f, groundGroundPos.position.z + direction.z);
                }
                else
                {
                    // Dropping y keeps the idle downward probe from sinking the player; level
                    // walking runs at 6 units per second.
                    direction = new Vector3(direction.x, 0, direction.z);
                    transform.position = new Vector3(transform.position.x + direction.x * Time.deltaTime * 6f, transform.position.y, transform.position.z + direction.z * Time.deltaTime * 6f);
                }
            }
        }
    }

    private void MotorEnabled(bool isEnabled)
    {
        motorEnabled = isEnabled;
        if (!motorEnabled)
        {
            rigidbody.velocity = Vector3.zero;
        }
    }

    private bool Walkable(int id)
    {
        if (id == 0)
        {
            walkThrough = true;
        }
        else
        {
            walkThrough = false;
        }

        return walkThrough;
    }

    public void Jump()
    {
        // A jump starts only from the ground and only when the cells 2.2 and 3.2 above the ground
        // point are both empty; it then aims 0.6 above the current height.
        if (!jumpBool && isOnGround)
        {
            longiLati.SetNoPhzx(new Vector3(groundGroundPos.position.x, groundGroundPos.position.y + 2.2f, groundGroundPos.position.z));
            int idOneNaprijedTop = Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z);

            longiLati.SetNoPhzx(new Vector3(groundGroundPos.position.x, groundGroundPos.position.y + 3.2f, groundGroundPos.position.z));
            int idOneNaprijedTop1 = Helpers.GetCountryCubeId(longiLati.x, longiLati.y, longiLati.z);

            if (Walkable(idOneNaprijedTop) && Walkable(idOneNaprijedTop1))
            {

                jumpBool = true;
                jumpUp = true;
                isOnGround = false;
                startJumpTime = Time.time;
                targetHeight = transform.position.y + elevatingDistance;
            }
        }
    }

    public string GetJoystickId()
    {
        return joystickID;
    }

    public void CheckGameObject()
    {
        // noBox is set false when any collider lies within 0.5 of the point two above topCubePos,
        // and is left unchanged when none does.
        checkPos.Set(topCubePos.x, topCubePos.y + 2, topCubePos.z);
        Collider[] hitColliders = Physics.OverlapSphere(checkPos, 0.5f);

        foreach (Collider hitCollider in hitColliders)
        {
            noBox = false;
        }
    }

}
