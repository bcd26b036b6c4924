/*
 * Menu handlers. playGame loads the scene after the active one in build order, and QuitGame exits
 * the application, which has no effect inside the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class MainMenu : MonoBehaviour
{

    public void playGame()
    {
       SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void QuitGame()
    {
        Debug.Log ("quit");
        Application.Quit();
    }
}
