/*
 * Player health that updates the bar on each hit. When health falls to zero or below, it moves the
 * player to the last checkpoint and refills.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public int maxHealth = 100;
    private int minHealth = 0;
    public int currentHealth; 

    public HealthBar healthBar;

    void Start()
    {
        currentHealth = maxHealth;
        healthBar.SetMaxHealth(maxHealth);
    }

    public void TakeDamage(int damage)
    {
        currentHealth -= damage;

        healthBar.SetHealth(currentHealth);

        // For example, four hits of 30 from 100 reach -20, which triggers the respawn.
        if(currentHealth <= minHealth)
        {
            gameObject.transform.position = CheckpointManager.PreviousCheckPoint;
            currentHealth = maxHealth;
            healthBar.SetHealth(currentHealth);
        }
    }
}
