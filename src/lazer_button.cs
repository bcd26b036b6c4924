/*
 * Floor button whose active flag LazerManager reads. Standing on it clears active and holds timer
 * at 0. After the player leaves, timer counts up until it reaches timeTill, and then active
 * returns.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class lazer_button : MonoBehaviour
{
    public bool active;
    public float timer;
    public float timeTill;

    // Start is called before the first frame update
    public void Start()
    {
        active = true; 
        timer = Time.time + timeTill;
    }

    // Update is called once per frame
    public void Update()
    {
         if(active == false)
        {
            timer += Time.deltaTime;   
        }
        reActivate();
    }

    public void OnTriggerStay(Collider other) 
    {
        if(other.gameObject.tag == "Player")
        {
            active = false;
            // The timer resets every physics step, so the countdown starts only once the player
            // steps off. With timeTill 3, active returns three seconds later.
            timer = 0;
            Debug.Log("button down");
        }
    }
    public void reActivate()
    {
        if(active == false && timer >= timeTill)
        {
            active = true;
            Debug.Log(timer);
        }
    }

}
