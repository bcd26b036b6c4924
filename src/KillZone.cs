/*
 * Trigger volume that sends a Player-tagged collider back to CheckpointManager.PreviousCheckPoint
 * and plays the death sound.
 */
using UnityEngine;

public class KillZone : MonoBehaviour
{
    private AudioManager audioManager;
    // Start is called before the first frame update
    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
    }

    private void OnTriggerEnter(Collider other) 
    {
        if(other.CompareTag("Player"))
        {
            other.transform.position = CheckpointManager.PreviousCheckPoint;

            if(audioManager != null)
            {
                // The sound plays at the kill zone's position, not where the player lands.
                audioManager.AudioTrigger(AudioManager.SoundFXCat.Death, transform.position, 1);
            }
        }

    }
}
