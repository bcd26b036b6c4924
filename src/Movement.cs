/*
 * Moves a CharacterController from raw horizontal and vertical input relative to the camera's yaw,
 * and turns the body smoothly toward the direction of travel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Movement : MonoBehaviour
{
    public CharacterController controller;
    public Transform cam;
    public float speed = 6f;

    public float turnSmoothTime = 0.1f;
    float turnSmoothVelocity;



    private void Update() 
    {
        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");

        // Normalizing keeps diagonal input from moving faster than straight input.
        Vector3 direction = new Vector3(horizontal, 0f,vertical).normalized;

        if(direction.magnitude > 0.1f)
        {
            // The target is the input angle plus the camera yaw. Pressing right gives Atan2(1, 0)
            // = 90 degrees, and with the camera yaw at 30 the target is 120.
            float targetAngle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + cam.eulerAngles.y;
            
            float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref turnSmoothVelocity, turnSmoothTime);

            transform.rotation = Quaternion.Euler(0f, angle ,0f);

            // Movement uses targetAngle rather than the smoothed angle, so the player moves the
            // new way at once while the body is still turning.
            Vector3 moveDir = Quaternion.Euler(0f, targetAngle , 0f) * Vector3.forward;
            controller.Move(moveDir.normalized * speed * Time.deltaTime);
        }
    }
}
