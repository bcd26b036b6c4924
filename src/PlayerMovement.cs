/*
 * Moves the player each frame from the keyboard axes along the camera's heading, jumps only while
 * touching ground, and plays footstep, jump and landing sounds through an AudioManager. Movement
 * input is read only while Swing.hooked is false, and any collision while not hooked stops the
 * rigidbody. Start records the starting position as CheckpointManager.PreviousCheckPoint.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float walkSpeed = 5f;
    public float jumpForce = 8f;
    public float groundDrag = 5f;

    private Rigidbody rb;
    public bool isGrounded;
    private int groundContacts;

    public bool freeze;

    private bool activeGrapple;

    private Vector3 velocityToSet;

    /// <summary>
    /// laststep counts the seconds since the last footstep sound, and a new one plays only after
    /// more than betweenstep seconds of moving input.
    /// </summary>
    private float betweenstep = 0.35f;
    private float laststep;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        CheckpointManager.PreviousCheckPoint = transform.position;

    }
    private void Update()
    {

        MovePlayer();
        Jump();
    }
    private void MovePlayer()
    {
        float horizontalInput = 0f;
        float verticalInput = 0f;
        laststep += Time.deltaTime;
        if(Swing.hooked == false)
        {
            horizontalInput = Input.GetAxis("Horizontal");
            verticalInput = Input.GetAxis("Vertical");
        }

        if (Mathf.Abs(horizontalInput) > 0 || Mathf.Abs(verticalInput) > 0)
        {

            if (laststep > betweenstep)
            {
                FindObjectOfType<AudioManager>().AudioTrigger(AudioManager.SoundFXCat.FootStep, transform.position, 1);
                laststep = 0;
            }
        }

        // Normalizing keeps diagonal input from moving faster, and the frame-time factor makes
        // walkSpeed units per second; Translate moves the transform directly rather than through
        // rigidbody velocity.
        Vector3 movement = new Vector3(horizontalInput, 0f, verticalInput).normalized * walkSpeed * Time.deltaTime;

        Vector3 currentRotation = Camera.main.transform.eulerAngles;
        // Only the camera's yaw is copied, so the player stays upright while Self-space movement
        // follows the camera's facing.
        transform.eulerAngles = new Vector3(0, currentRotation.y, 0);

        transform.Translate(movement, Space.Self);

    }
    private void Jump()
    {
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            FindObjectOfType<AudioManager>().AudioTrigger(AudioManager.SoundFXCat.Jump, transform.position, 1);
            velocityToSet = CalculateJumpVelocity(transform.position, transform.position + Vector3.up, 2f);
            rb.velocity = velocityToSet;
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (Swing.hooked == false)
        {
            rb.velocity = Vector3.zero;
        }

        if (collision.gameObject.CompareTag("Ground"))
        {
            FindObjectOfType<AudioManager>().AudioTrigger(AudioManager.SoundFXCat.HitGround, transform.position, 1);
            isGrounded = ++groundContacts > 0;
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            // Ground contacts are counted, so leaving one clears isGrounded only if no other is
            // still touched.
            isGrounded = --groundContacts > 0;
        }
    }
    /// <summary>
    /// With gravity -9.81 and height 2, velocityY is sqrt(4/9.81) ≈ 0.64, giving 6.26 up plus
    /// 1/0.64 ≈ 1.57 from the one-unit displacement, about 7.8 upward.
    /// </summary>
    Vector3 CalculateJumpVelocity(Vector3 startPoint, Vector3 endPoint, float trajectoryHeight)
    {
        float gravity = Physics.gravity.y;
        Vector3 displacementXZ = endPoint - startPoint;

        float velocityY = Mathf.Sqrt(2 * Mathf.Abs(trajectoryHeight) / Mathf.Abs(gravity));
        Vector3 velocityXZ = Vector3.up * Mathf.Abs(gravity) * velocityY;

        return displacementXZ / velocityY + velocityXZ;
    }
}
