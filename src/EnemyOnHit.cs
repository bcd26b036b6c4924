/*
 * Enemy projectile that removes itself firerate seconds after Start. It damages the PlayerHealth
 * on the object named "Player" when it hits it, and is destroyed on hitting either the player or a
 * wall-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
public class EnemyOnHit : MonoBehaviour
{
    
    public Collision collision;
    public float firerate;
    private float timeDelay;
    public Rigidbody Projectile;
    public int Damage;

    void Start() 
    {
        // firerate works as a lifetime. With a value of 3, the object is destroyed on the first
        // frame at or after three seconds.
        timeDelay = Time.time + firerate;
        Projectile = GetComponent<Rigidbody>();
    }
    void Update() 
    {
        if(Time.time >= timeDelay)
        {
            Destroy(gameObject);
        } 
    }
    private void OnCollisionEnter(Collision collision) 
    {
        if (collision.gameObject.name == "Player")
        {
            collision.gameObject.GetComponent<PlayerHealth>().TakeDamage(Damage);
        }
        if (collision.gameObject.tag == "wall" || collision.gameObject.name == "Player")
        {
            Destroy(gameObject);
        }
    }
}
