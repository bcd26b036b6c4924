/*
 * Moves the platform back and forth along the points array, visiting each point in order and
 * reversing at the ends. Each frame that it heads toward an interior point higher than the one it
 * came from, it plays movingUpSoundCategory. TriggerPlatform on the same object sets canMove.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class PlatformMoving : MonoBehaviour
{
    public float speed;
    public int startPoint;
    public Transform[] points;
    private int currentPointIndex;
    private bool isMovingUp;
    public AudioManager audioManager;
    public AudioManager.SoundFXCat movingUpSoundCategory;
    public bool canMove = true;
    private bool movingForward = true;  

    void Start()
    {
       if (points.Length == 0)
        {
            Debug.LogError("Points array is empty. Please assign points to the PlatformMoving script." + gameObject.name);
            return;
        }

        
        // An out-of-range startPoint is clamped, so 5 with three points becomes 2.
        startPoint = Mathf.Clamp(startPoint, 0, points.Length - 1);
        
       
        transform.position = points[startPoint].position;

        currentPointIndex = startPoint;
        isMovingUp = false;
       
 
    }
    private void Update() 
    {
       // Arrival means a distance under 0.01. Start places the platform on its start point, so the
       // first Update moves the target on at once.
       if (Vector3.Distance(transform.position, points[currentPointIndex].position) < 0.01f)
        {
          
            canMove = false;

           
            if (movingForward)
            {
                currentPointIndex++;
                if (currentPointIndex >= points.Length)
                {
                    
                    // With three points, going forward past index 2 jumps back to 1 and reverses.
                    // Going back below 0 jumps to 1 and goes forward again. Starting at 0, the
                    // targets run 1, 2, 1, 0, 1, 2 and so on.
                    currentPointIndex = points.Length - 2; 
                    movingForward = false;  
                }
            }
            else
            {
                currentPointIndex--;
                if (currentPointIndex < 0)
                {
                    
                    currentPointIndex = 1;  
                    movingForward = true;   
                }
            }

       
            if (currentPointIndex > 0 && currentPointIndex < points.Length - 1)
            {
                // The previous point is the neighbour on the side the platform came from: index -
                // 1 going forward, index + 1 going back.
                isMovingUp = points[currentPointIndex].position.y > points[movingForward ? currentPointIndex - 1 : currentPointIndex + 1].position.y;
            }
            else
            {
                // End points never count as upward, even when they are higher.
                isMovingUp = false; 
            }

          
            canMove = true;
        }


      
        if (canMove)
        {
           
            transform.position = Vector3.MoveTowards(transform.position, points[currentPointIndex].position, speed * Time.deltaTime);
        }

      
         if (isMovingUp)
        {
            // This fires every frame while the flag holds, so a new sound object is spawned each
            // frame.
            audioManager.AudioTrigger(movingUpSoundCategory, transform.position, 1);
        }
    }
}
