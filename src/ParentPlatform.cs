/*
 * Makes whatever collides with this object its child so it moves with the platform, and plays
 * collisionSoundCategory on each contact when audioManager is set. When contact ends, the object
 * is unparented.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class ParentPlatform : MonoBehaviour
{
    public AudioManager audioManager;
    public AudioManager.SoundFXCat collisionSoundCategory;  
    private void OnCollisionEnter(Collision collision)
    {
        collision.transform.SetParent(transform);
        if (audioManager != null)
        {
            audioManager.AudioTrigger(collisionSoundCategory, transform.position, 1);
        }
    }
    private void OnCollisionExit(Collision collision)
    {
        collision.transform.SetParent(null);
    }
}
