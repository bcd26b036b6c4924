/*
 * Button handlers that load, by name, either the loading-screen scene to play again or the main
 * menu scene. Both names must be in the build's scene list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class EndscreenButtons : MonoBehaviour
{
    public void RePlay()
    {
        SceneManager.LoadScene("LoadingScreen");
    }
    public void Menu()
    {
        SceneManager.LoadScene("Mainmenu");
    }
}
