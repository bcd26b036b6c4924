/*
 * Backs a settings UI: fills a resolution dropdown from the display's supported resolutions and
 * provides handlers that change resolution, quality level, fullscreen, mixer volume and which
 * panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Collections.Generic;
using TMPro;

public class SettingsMenu : MonoBehaviour
{
    public GameObject MenuPanel;
    public GameObject GrippyPanel;
    public GameObject SettingsPanel;

    public AudioMixer audioMixer;
    public TMP_Dropdown ResolutionDropdown;

    private Resolution[] resolutions;

    private void Start()
    {
        resolutions = Screen.resolutions;

        ResolutionDropdown.ClearOptions(); 

        List<string> options = new List<string>();

        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string Option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(Option);
            // Only width and height are matched, so the last listed entry with the current size is
            // selected because later matches overwrite the index; with no match, the first entry
            // is shown.
            if (resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }

        ResolutionDropdown.AddOptions(options);
        ResolutionDropdown.value = currentResolutionIndex;
        ResolutionDropdown.RefreshShownValue();
    }

    public void SetResolution(int resolutionIndex)
    {
        // Option indices line up with the resolutions array because both were filled in the same
        // order in Start; the current fullscreen state is kept.
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    public void SetQuality(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);
    }

    public void SetFullscreen(bool isFullscreen)
    {
        Screen.fullScreen = isFullscreen;
    }

    public void Nextbutton()
    {
        GrippyPanel.SetActive(false);
        MenuPanel.SetActive(true);
    }

    public void SetVolume (float volume)
    {
        audioMixer.SetFloat("Volume", volume);
    }
}
