/*
 * Loads the scene named by the argument passed in from the UI event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayButton : MonoBehaviour
{
   public void Play(string sceneName)
   {
        SceneManager.LoadScene(sceneName);
   }
}
