/*
 * Animates a slider toward a target value and shows PlayButton once the bar reaches it.
 */
using UnityEngine.UI;
using UnityEngine;

public class LoadingBar : MonoBehaviour
{
    Slider loadingBar;

     public GameObject PlayButton;

    public float speed;
    private float progress;
    private void Awake() 
    {
        loadingBar = GetComponent<Slider>();
        
    }
    // Start is called before the first frame update
    void Start()
    {
        PlayButton.SetActive(false);
        // The target is set one above the current value. Starting from 0 with speed 0.5, the bar
        // fills in about two seconds.
        loadingStatus(1);
    }

    // Update is called once per frame
    void Update()
    {
        if(loadingBar.value < progress)
        {
            loadingBar.value +=speed * Time.deltaTime;
        }

         if(loadingBar.value >= progress)
        {
            PlayButton.SetActive(true);
        }
    }
     public void loadingStatus(float amount)
    {
        // The amount is added to the bar's current value, not to the previous target.
        progress = loadingBar.value + amount;
    }
}
