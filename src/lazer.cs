using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Damages the player while inside the trigger, gated by a timer that wraps back to zero.
/// </summary>
public class lazer : MonoBehaviour
{
    private AudioManager audioManager;
    private lazer_button lazerButton;

    public int Damage;
    public float Timer;
    public float TimeTillDam;


    void Start() 
    {
        audioManager = FindObjectOfType<AudioManager>();
        TimeTillDam = Time.time + Timer; 
    }
    void Update() 
    {
        // TimeTillDam starts at Time.time + Timer, so it wraps on the first Update. It wraps only
        // after a frame that began at or past Timer, so each cycle keeps one frame at or past Timer.
        TimeTillDam += Time.deltaTime;
        if (TimeTillDam >= Timer + Time.deltaTime)
        {
            TimeTillDam = 0.0f;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Damage applies each physics step of the one frame a cycle when TimeTillDam is at or past
        // Timer.
        if (other.gameObject.tag == "Player" && TimeTillDam >= Timer)
        {
            other.gameObject.GetComponent<PlayerHealth>().TakeDamage(Damage);
            audioManager.AudioTrigger(AudioManager.SoundFXCat.Damage, transform.position, 1);
            Debug.Log("IM BURNING");
        }

    }
}
