/*
 * Feeds the Animator from the grounded state on PlayerMovement and from key input. On the ground,
 * W, A, S, D, Space and the right mouse button set the walk, strafe, back, jump and throw flags.
 * In the air, the movement flags clear while Jumping and inAir stay set. Collisions with
 * Ground-tagged objects update the grounded state.
 */
using UnityEngine;

public class animationStateController : MonoBehaviour
{
     Animator animator;
     PlayerMovement playerMovement;
     int groundContacts;
    //Stuff to do with Character Contorlls



    private bool wasInAir;

    void Start()
    {
        animator = GetComponent<Animator>();
        playerMovement = GetComponent<PlayerMovement>();

    }
    private void Update()
    {

        bool isGrounded = playerMovement.isGrounded; 
        bool isInAir = !isGrounded;

        
        // Landing is true for a single frame: the first grounded frame after a frame in the air.
        if (wasInAir && !isInAir)
        {

            animator.SetBool("Landing", true);
            
        }
        else
        {
            animator.SetBool("Landing", false);
        }

        
        if (playerMovement.isGrounded == true)
        {
            animator.SetBool("Walking", Input.GetKey(KeyCode.W));
            animator.SetBool("Left", Input.GetKey(KeyCode.A));
            animator.SetBool("Right", Input.GetKey(KeyCode.D));
            animator.SetBool("Back", Input.GetKey(KeyCode.S));
            // GetKeyDown is true only on the frame the key goes down, so Jumping and Throw pulse
            // for one frame.
            animator.SetBool("Jumping", Input.GetKeyDown(KeyCode.Space));
            animator.SetBool("Throw", Input.GetKeyDown(KeyCode.Mouse1));
            animator.SetBool("inAir" , false);

        }
        else
        {
            animator.SetBool("Walking", false);
            animator.SetBool("Left", false);
            animator.SetBool("Right", false);
            animator.SetBool("Back", false);
            animator.SetBool("Jumping", true);
            animator.SetBool("inAir" , true);
            
           
        }
         // This is saved last so the next frame compares against this frame's state.
         wasInAir = isInAir;



    }
    private void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.CompareTag("Ground"))
        {
            // Ground contacts are counted, so isGrounded clears only when the last one is left.
            playerMovement.isGrounded = ++groundContacts > 0;
        }

    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            playerMovement.isGrounded = --groundContacts > 0;
        }
    }
}
