/*
 * Checkpoint pad. When the player enters its trigger, it takes the color1 material, records itself
 * as the respawn point through CheckpointManager, plays the flag sound and disables its collider
 * so it cannot fire again. CheckpointManager then calls Dissmis on each other pad, which restores
 * color2 and re-enables that pad's collider.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    [SerializeField]private GameObject Pad;
    [SerializeField]private Material color1;
    [SerializeField]private Material color2;

    private Collider checkpointCollider;
    void Start()
    {
        // Pad is overwritten with this object, so any inspector value is replaced.
        Pad = gameObject;
        checkpointCollider = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider collider) 
    {
        if(collider.gameObject.tag =="Player")
        {
            Pad.GetComponent<MeshRenderer>().material = color1;
            CheckpointManager.UpdateCheckpoints(Pad);
            FindObjectOfType<AudioManager>().AudioTrigger(AudioManager.SoundFXCat.Flag, transform.position,1);
            checkpointCollider.enabled = false;
        }
    }
    public void Dissmis()
    {
        Pad.GetComponent<MeshRenderer>().material = color2;

        checkpointCollider.enabled = true;
    }
}
