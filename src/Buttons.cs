/*
 * Pressure switch that changes the Activate object while a Player- or Box-tagged collider rests on
 * its trigger, and puts it back when that collider leaves. With revealable alone, Activate is
 * hidden at rest and shown while pressed. With door alone, it is shown at rest and hidden while
 * pressed. With both or neither set, Activate is left untouched.
 */
using UnityEngine;

public class Buttons : MonoBehaviour
{
    public GameObject Activate;
    
    public bool door;
    public bool revealable;
    // Start is called before the first frame update
    void Start()
    {
        if(revealable == true && door == false)
        {
            Activate.SetActive(false);
        }
        if(door == true && revealable == false)
        {
            Activate.SetActive(true);
        }
    }

    /// <summary>
    /// This runs every physics step while a collider stays inside, so the pressed state is
    /// reapplied continuously.
    /// </summary>
    private void OnTriggerStay(Collider other) 
    {
        if(other.gameObject.tag == "Player" || other.gameObject.tag == "Box")
        {
            if ( door == false && revealable == true)
            {
                Activate.SetActive(true);
            }
            else if (door == true && revealable == false)
            {
                Activate.SetActive(false);
            }
            Debug.Log("Button down");
        }
    }

    private void OnTriggerExit(Collider other) 
    {
        if(other.gameObject.tag == "Player" || other.gameObject.tag == "Box")
        {
            if ( door == false && revealable == true)
            {
                Activate.SetActive(false);
            }
            if (door == true && revealable == false)
            {
                Activate.SetActive(true);
            }
             Debug.Log("Button up");
        }
    }
}
