// Imports.
using UnityEngine;

// Start of the Swing script.
public class Swing : MonoBehaviour
{
    /// <summary>
    /// World point the spring joint is attached to; it is also the rope's far end and where the
    /// editor gizmo is drawn.
    /// </summary>
    Vector3 swingPoint;
    // Rope settings.

    float maxSwinging = 25.0f;
    // Force multipliers.
    public float horizontalThrustForce;
    public float forwardThrustForce;
    public float extendCableSpeed;
    // Rope renderer character.
    public LineRenderer lr;
    // Objects.
    public Transform cam;
    public Transform player;
    public Transform hookTip;
    public Transform orientation;
    // Rigidbodies.
    public Rigidbody rb;
    // Masks
    public LayerMask whatIsGrappleable;
    // Detection.
    public RaycastHit predictionHit;
    public float predictionSphereCastRadius;
    public Transform predictionPoint;

    // Key codes for user input.
    public KeyCode swingKey = KeyCode.Mouse0;
    SpringJoint joint;

    [SerializeField]
    private float springMinDis;
    [SerializeField]
    private float springMaxDis;
    [SerializeField]
    private float spring;
    [SerializeField]
    private float massScale;
    [SerializeField]
    private float damper;

    /// <summary>
    /// Shared by every Swing instance and read by PlayerMovement to skip keyboard movement and the
    /// collision velocity reset; it is set on each press of swingKey, even when no target is found,
    /// and cleared on release.
    /// </summary>
    public static bool hooked;

    private Vector3 currentGrapplePosition;
   
    // Updated every frame.
    private void Update()
    {
        if (Input.GetKeyDown(swingKey)) 
        {
            StartSwinging();
        }

        if (Input.GetKeyUp(swingKey))
        {
            StopSwinging();
        }

        CheckForSwingPoints();

        if (joint != null)
        {
            OdmGearMovement();
        }
    }
    private void CheckForSwingPoints()
    {
        // Prediction pauses while attached, so predictionHit keeps the target that was used.
        if (joint != null) return;
        RaycastHit sphereCastHit;
        Physics.SphereCast(hookTip.position, predictionSphereCastRadius, cam.forward, out sphereCastHit, maxSwinging, whatIsGrappleable);

        RaycastHit raycast;
        Physics.Raycast(hookTip.position, cam.forward, out raycast, maxSwinging, whatIsGrappleable);


        Vector3 realSwingHitPoint;
        // A zero hit point counts as no hit, since a missed cast leaves its RaycastHit at default
        // values; the thin ray wins over the wider sphere cast, which catches targets the ray
        // narrowly misses.
        if (raycast.point != Vector3.zero)
            realSwingHitPoint = raycast.point;

        else if (sphereCastHit.point != Vector3.zero)
            realSwingHitPoint = sphereCastHit.point;

        else
            realSwingHitPoint = Vector3.zero;


        if (realSwingHitPoint != Vector3.zero)
        {
            predictionPoint.gameObject.SetActive(true);
            predictionPoint.position = realSwingHitPoint;
        }
        else
        {
            predictionPoint.gameObject.SetActive(false);
        }

        predictionHit = raycast.point == Vector3.zero ? sphereCastHit : raycast;
    }
    
    void StartSwinging()
    {
        hooked = true;
        // Without a predicted target no joint is made, but hooked stays true until the key is
        // released.
        if (predictionHit.point == Vector3.zero) return;
        swingPoint = predictionHit.point;
        joint = player.gameObject.AddComponent<SpringJoint>();
        joint.autoConfigureConnectedAnchor = false;
        joint.connectedAnchor = swingPoint;
        FindObjectOfType<AudioManager>().AudioTrigger(AudioManager.SoundFXCat.HitHook, transform.position, 1);
        // Rope limits scale the distance at the moment of attaching: at 10 units with springMaxDis
        // 0.8 and springMinDis 0.25, the joint keeps the player between 2.5 and 8 units from the
        // point.
        float distanceFromPoint = Vector3.Distance(player.position, swingPoint);

        //The distance grapple will try to keep from grapple point. 
        joint.maxDistance = distanceFromPoint * springMaxDis;
        joint.minDistance = distanceFromPoint * springMinDis;

        //Adjust these values to fit your game.
        joint.anchor = new Vector3(0,1,0);
        joint.spring = spring;
        joint.damper = damper;
        joint.massScale = massScale;

        lr.positionCount = 2;
        currentGrapplePosition = hookTip.position;
    }
    /// <summary>
    /// Runs only while a joint exists; holding W pushes along orientation.forward with
    /// horizontalThrustForce scaled by frame time.
    /// </summary>
    private void OdmGearMovement()
    {
        //forward
        if (Input.GetKey(KeyCode.W)) rb.AddForce(orientation.forward * horizontalThrustForce * Time.deltaTime);
    }
    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(swingPoint, 1);
    }
    void StopSwinging()
    {
        hooked = false;
        lr.positionCount = 0;
        // Once the joint is gone, Update stops the thrust and CheckForSwingPoints resumes
        // predicting.
        Destroy(joint);
    }

    // Rope implementation region.
    #region

    void DrawRope()
    {
        // If not grappling, don't draw rope.
        if (!joint) return;

        currentGrapplePosition = Vector3.Lerp(currentGrapplePosition, swingPoint, Time.deltaTime * 8f);

        // Drawn from LateUpdate, so the rope starts at the hook tip's position after this frame's
        // movement.
        lr.SetPosition(0, hookTip.position);
        lr.SetPosition(1, swingPoint);
    }
    void LateUpdate()
    {
        DrawRope();
    }
    #endregion
}
