using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Mirrors lazer_button.active onto group every frame; the first lazer_button found is the one
/// used.
/// </summary>
public class LazerManager : MonoBehaviour
{
    [SerializeField] private GameObject group;

    private lazer_button lazerbutton;

    // Start is called before the first frame update
    void Start()
    {
        lazerbutton = FindObjectOfType<lazer_button>();
    }

    // Update is called once per frame
    void Update()
    {
        // Throws if no lazer_button exists in the scene.
        if(lazerbutton.active == true)
        {
            group.SetActive(true);
        }
        else
        {
            group.SetActive(false);
        }

    }
}
