/*
 * Launches a copy of a rigidbody prefab along this object's facing when the right mouse button is
 * pressed, at most once per firerate seconds, and plays a sound.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Rigidbody projectile;
    KeyCode throwKey = KeyCode.Mouse1;
    public float projectilespeed;
    public float firerate;

    private float timeToFire;

    private void Start()
    {
        timeToFire = Time.time + firerate;
    }
    private void Update()
    {
        ThrowProjectile();
        // timeToFire counts the seconds since the last shot; Start seeds it with Time.time plus
        // firerate, so the first press can fire.
        timeToFire += Time.deltaTime;
    }
    private void ThrowProjectile()
    {
        if (Input.GetKeyDown(throwKey))
        {
            if (timeToFire >= firerate)
            {
                Rigidbody instantiatedProjectile = Instantiate(projectile, transform.position + transform.forward + transform.up, transform.rotation);
                instantiatedProjectile.velocity = instantiatedProjectile.transform.forward * projectilespeed;
                FindObjectOfType<AudioManager>().AudioTrigger(AudioManager.SoundFXCat.projectile, transform.position, 1);
                timeToFire = 0;
            }
        }

    }
}
