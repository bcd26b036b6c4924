/*
 * Keeps the score on a single static instance. Awake keeps the first Manager and destroys the
 * GameObject of any later one.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{
   public static Manager instance;
   public int score;
   public TMPro.TMP_Text diamondCountText;
    void Awake() 
    {
        if(instance == null)
        {
            instance = this;
            
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void UpdateScore(int value)
    {
        score += value;
        Debug.Log("Score updated! New score: " + score);
        // diamondCountText must be assigned, because every score change writes to it.
        diamondCountText.text = score.ToString();
    }
}
