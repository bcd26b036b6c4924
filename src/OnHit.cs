/*
 * Player projectile with a lifetime of firerate seconds. It damages any object with an Enemy
 * component it hits, sticks in place on a wall and is destroyed on hitting an Enemy-tagged object.
 */
using UnityEngine;

public class OnHit : MonoBehaviour
{
    
    public Collision collision;
    public float firerate;
    private float timeDelay;
    public Rigidbody Projectile;
    public int Damage;

    void Start() 
    {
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

        // Damage goes to any object with an Enemy component, whatever its tag. The destroy below
        // depends on the tag instead.
        Enemy enemy = collision.gameObject.GetComponent<Enemy>();
        if (enemy != null)
        {
            enemy.TakeDamage(Damage);
        }


        if (collision.gameObject.tag == "wall")
        {
            // Freezing every position and rotation axis pins the projectile where it struck the
            // wall until its lifetime runs out.
            Projectile.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            transform.position = collision.GetContact(0).point;
        }

        if(collision.gameObject.tag == "Enemy")
        {
            Destroy(gameObject);
        }
    }
}
