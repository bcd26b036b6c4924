/*
 * Holds the respawn position in a static field that KillZone and PlayerHealth read. It stays
 * Vector3.zero until a checkpoint is touched.
 */
using UnityEngine;

public class CheckpointManager : MonoBehaviour
{
    public static Vector3 PreviousCheckPoint;

     public static void UpdateCheckpoints(GameObject Pad)
    {
        PreviousCheckPoint = Pad.transform.position;
        Checkpoint[] checkpoints = FindObjectsOfType<Checkpoint>();
        foreach(Checkpoint i in checkpoints)
        {
            // Every pad except the one just reached is reset, so only one pad shows as active.
            if(i != Pad.GetComponent<Checkpoint>())
            {
                i.Dissmis();
            }
        }
    }
}
