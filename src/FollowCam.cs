using UnityEngine;

public class FollowCam : MonoBehaviour
{
    public GameObject thePlayer;
    // Start is called before the first frame update
    void Start()
    {
        


    }

    // Update is called once per frame
    void Update()
    {
        // Fixed offset of 2 up and 5 back in world space; the camera does not rotate with the
        // player.
        transform.position = new Vector3(thePlayer.transform.position.x, thePlayer.transform.position.y+2f,thePlayer.transform.position.z -5);
    }
}
