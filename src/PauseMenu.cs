using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

/// <summary>
/// Escape toggles pause by stopping time and muting the exposed mixer parameter "Volume".
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused;
    public GameObject PauseMenuUI;

    float intialVolume;   

    public AudioMixer audioMixer;
    public SettingsMenu sm;

    [SerializeField] private AudioSource[]audioSources;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyUp still works at timeScale 0 because input is polled per frame, not per physics
        // step.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameIsPaused)
            {
                Resume();
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
            else
            {
                Pause();
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
        }
        
    }
    public void Resume()
    {
       
        PauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        // 0 dB is full volume and -80 dB is effectively silent on the mixer.
        audioMixer.SetFloat("Volume", 0);
    }

    void Pause()
    {
        PauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
        audioMixer.SetFloat("Volume", -80);
    }

    /// <summary>
    /// Resets timeScale and the mixer volume before loading, since a static timeScale of 0 would
    /// otherwise freeze the next scene and the muted mixer would keep it silent.
    /// </summary>
    public void LoadMenu()
    {
        Time.timeScale = 1f;
        GameIsPaused = false;
        audioMixer.SetFloat("Volume", 0);
        SceneManager.LoadScene("MainMenu");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
