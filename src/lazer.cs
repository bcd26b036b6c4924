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
        // TimeTillDam starts at Time.time + Timer, so the first wrap depends on how long the scene
        // has run.
        TimeTillDam += Time.deltaTime;
        if (TimeTillDam >= Timer +0.01f)
        {
            TimeTillDam = 0.0f;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Damage applies each physics step while TimeTillDam is between Timer and Timer + 0.01.
        if (other.gameObject.tag == "Player" && TimeTillDam >= Timer)
        {
            other.gameObject.GetComponent<PlayerHealth>().TakeDamage(Damage);
            audioManager.AudioTrigger(AudioManager.SoundFXCat.Damage, transform.position, 1);
            Debug.Log("IM BURNING");
        }

    }
}
