/*
 * Tests for the menu, settings and loading scripts. Each test builds the script's objects and
 * wires their fields, some through Engine.SetField by name. It drives the script with simulated
 * keys, frames or direct calls to its button methods. Then it checks the time scale, the mixer's
 * Volume, the cursor state, the screen settings and the active scene.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    readonly AudioMixer mixer = new AudioMixer();

    /// <summary>
    /// Every test starts with these four scenes in this build order; the main menu's play goes from
    /// MainMenu to LoadingScreen along it.
    /// </summary>
    public MenuTests() => Engine.SetBuildOrder("MainMenu", "LoadingScreen", "Level", "EndScreen");

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Gives NaN when the mixer returns no Volume value, so an unset volume is not read as 0.
    /// </summary>
    float Volume => mixer.GetFloat("Volume", out float volume) ? volume : float.NaN;

    PauseMenu NewPauseMenu()
    {
        var panel = new GameObject("PauseMenuUI");
        panel.SetActive(false);
        var menu = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        (menu.PauseMenuUI, menu.audioMixer) = (panel, mixer);
        return menu;
    }

    [Fact]
    public void Escape_pauses_and_resumes_and_the_menu_button_leaves_the_game_unpaused()
    {
        PauseMenu menu = NewPauseMenu();
        Input.Press(KeyCode.Escape);
        Engine.Step();
        // Holding Escape through a frame does not pause; the menu shows only on the frame after
        // the key is released.
        Assert.False(menu.PauseMenuUI.activeSelf);
        Input.Release(KeyCode.Escape);
        Engine.Step();
        // When paused, the menu is shown, time is stopped, Volume is at -80, and the cursor is
        // free and visible; the next tap undoes each of these.
        Assert.Equal((true, 0f, -80f, CursorLockMode.None, true), (menu.PauseMenuUI.activeSelf, Time.timeScale, Volume, Cursor.lockState, Cursor.visible));
        Tap(KeyCode.Escape);
        Assert.Equal((false, 1f, 0f, CursorLockMode.Locked, false), (menu.PauseMenuUI.activeSelf, Time.timeScale, Volume, Cursor.lockState, Cursor.visible));

        Tap(KeyCode.Escape);
        menu.LoadMenu();
        // Leaving for the main menu from a paused game puts time back to 1 and Volume back to 0.
        Assert.Equal((1f, 0f, "MainMenu"), (Time.timeScale, Volume, Scene));
        Object.Destroy(menu.gameObject);
        PauseMenu next = NewPauseMenu();
        Tap(KeyCode.Escape);
        // A new menu made after the old one is destroyed starts unpaused, so one tap pauses it.
        Assert.True(next.PauseMenuUI.activeSelf);
        menu.QuitGame();
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void Settings_list_the_resolutions_and_apply_each_choice()
    {
        Screen.resolutions = new[] { new Resolution { width = 800, height = 600 }, new Resolution { width = 1920, height = 1080 }, new Resolution { width = 1280, height = 720 } };
        Screen.fullScreen = false;
        var settings = new GameObject("Settings").AddComponent<SettingsMenu>();
        settings.ResolutionDropdown = new GameObject("Resolutions").AddComponent<TMP_Dropdown>();
        (settings.audioMixer, settings.MenuPanel, settings.GrippyPanel) = (mixer, new GameObject("MenuPanel"), new GameObject("GrippyPanel"));
        settings.MenuPanel.SetActive(false);
        Engine.Step();
        Assert.Equal(new[] { "800x600", "1920x1080", "1280x720" }, settings.ResolutionDropdown.options.Select(o => o.text));
        // Index 1, the 1920x1080 entry, is selected once the list is built.
        Assert.Equal(1, settings.ResolutionDropdown.value);

        settings.SetResolution(2);
        // Changing the resolution keeps the windowed mode set above.
        Assert.Equal((1280, 720, false), (Screen.currentResolution.width, Screen.currentResolution.height, Screen.fullScreen));
        settings.SetQuality(3);
        settings.SetFullscreen(true);
        settings.SetVolume(-20);
        Assert.Equal((3, true, -20f), (QualitySettings.GetQualityLevel(), Screen.fullScreen, Volume));
        settings.Nextbutton();
        // Next hides the grippy panel and shows the menu panel, which started hidden.
        Assert.Equal((false, true), (settings.GrippyPanel.activeSelf, settings.MenuPanel.activeSelf));
    }

    [Fact]
    public void Main_menu_plays_the_next_scene_and_quits()
    {
        SceneManager.LoadScene("MainMenu");
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.playGame();
        Assert.Equal("LoadingScreen", Scene);
        menu.QuitGame();
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void The_loading_bar_fills_at_speed_then_shows_the_play_button_which_loads_the_level()
    {
        var bar = new GameObject("LoadingBar");
        Slider slider = bar.AddComponent<Slider>();
        var loading = bar.AddComponent<LoadingBar>();
        loading.PlayButton = new GameObject("PlayButton");
        loading.speed = 2;
        Engine.Step(20);
        // At speed 2 the bar gains 0.04 a step: 20 steps give 0.8 with the button still hidden,
        // and by 26 steps it is held at 1 with the button shown.
        Assert.Equal(0.8f, slider.value, 3);
        Assert.False(loading.PlayButton.activeSelf);
        Engine.Step(6);
        Assert.Equal(1, slider.value);
        Assert.True(loading.PlayButton.activeSelf);
        loading.PlayButton.AddComponent<PlayButton>().Play("Level");
        Assert.Equal("Level", Scene);
    }

    [Fact]
    public void End_screen_buttons_replay_through_the_loading_screen_or_go_to_the_menu()
    {
        var buttons = new GameObject("Buttons").AddComponent<EndscreenButtons>();
        buttons.RePlay();
        Assert.Equal("LoadingScreen", Scene);
        buttons.Menu();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void The_dropdown_sample_asks_for_a_choice_then_shows_both_values()
    {
        var sample = new GameObject("Sample").AddComponent<DropdownSample>();
        var text = sample.gameObject.AddComponent<TextMeshProUGUI>();
        TMP_Dropdown plain = new GameObject("Plain").AddComponent<TMP_Dropdown>(), placeholder = new GameObject("Placeholder").AddComponent<TMP_Dropdown>();
        foreach (var (field, value) in new Dictionary<string, object> { ["text"] = text, ["dropdownWithoutPlaceholder"] = plain, ["dropdownWithPlaceholder"] = placeholder })
            Engine.SetField(sample, field, value);
        // A value of -1 on the placeholder dropdown counts as no choice and gives the error text.
        placeholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        (plain.value, placeholder.value) = (2, 1);
        sample.OnButtonClick();
        // The two values are shown in this order: the dropdown without a placeholder first, then
        // the one with it.
        Assert.Equal("Selected values:\n2 - 1", text.text);
    }
}
