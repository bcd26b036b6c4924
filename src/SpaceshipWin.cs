/*
 * Loads the EndScreen scene and shows the cursor when a Player-tagged collider enters this trigger
 * with Manager.instance.score at least Goal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpaceshipWin : MonoBehaviour
{
    public int Goal;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && Manager.instance.score >= Goal)
        {
            SceneManager.LoadScene("EndScreen");
            Cursor.visible = true;
        }
    }
}
