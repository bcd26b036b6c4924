/*
 * Sets canMove on the PlatformMoving of the same GameObject when any collider enters this trigger,
 * whatever its tag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class TriggerPlatform : MonoBehaviour
{

    private PlatformMoving platform;
    // Start is called before the first frame update
    void Start()
    {
        // GetComponent searches only this GameObject, so the trigger collider and PlatformMoving
        // must share it.
        platform = GetComponent<PlatformMoving>();

        if (platform == null)
        {
            Debug.LogError("PlatformMoving component not found on GameObject: " + gameObject.name);
        }
    }

    private void OnTriggerEnter(Collider other) 
    {
        platform.canMove = true;
    }

}
