/*
 * Collectible. When a Player-tagged collider touches it, it plays the pickup sound through the
 * AudioManager found at Start, adds diamondValue to the shared score in Manager.instance and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Diamond : MonoBehaviour
{

    public AudioManager am;
    public int diamondValue = 10;  
    public int totalDiamondValue;
    public float volume = 1;

    void Start()
    {
        am =FindObjectOfType<AudioManager>();
        
        if (am == null)
        {
            Debug.LogError("AudioManager not found in the scene!");
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (am != null)
            {
                am.AudioTrigger(AudioManager.SoundFXCat.PickupDiamond, transform.position, volume);
            }
            else
            {
                Debug.LogWarning("AudioManager not found! Pickup sound will not play.");
            }

            // totalDiamondValue belongs to this instance, which is destroyed a few lines later;
            // the running total that is displayed lives in Manager.score.
            UpdateDiamondCount();
            Manager.instance.UpdateScore(diamondValue);
            Debug.Log("touch");

            Destroy(gameObject);
        }
    }
    private void UpdateDiamondCount()
    {
        totalDiamondValue +=diamondValue;
    }
}
