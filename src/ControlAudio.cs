/*
 * Plays myClip at the given volume on this object's AudioSource, adding one if none exists, and
 * destroys the object once playback ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class ControlAudio : MonoBehaviour
{
    public float volume = 1f;
    AudioSource audioSource;
    public AudioClip myClip;

    public void StartAudio()
    {
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();  
        }

        audioSource.clip = myClip;
        audioSource.volume = volume;

        audioSource.Play();
    }
    void Update()
    {
        // audioSource is null until StartAudio runs, so an object that was never started is kept.
        // A clip that does not play is destroyed on the next frame.
        if (audioSource != null && !audioSource.isPlaying)
        {
            Destroy(gameObject);  
        }
    }
}
