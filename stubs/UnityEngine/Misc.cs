// Stand-in for the game engine (not the engine itself): time, input, logging, animation, rendering,
// audio and the application's settings as src/ calls them. Renderers keep what they are given and
// draw nothing; audio plays silently for its clip's length.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        internal static float unscaledTime;
    }

    public enum KeyCode { A, D, S, W, Space, Escape, Mouse0, Mouse1 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>Host: the key goes down; it is held until Release.</summary>
        public static void Press(KeyCode key)
        {
            if (held.Add(key)) pressed.Add(key);
        }

        /// <summary>Host: the key comes up.</summary>
        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) released.Add(key);
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            up.Clear();
            up.UnionWith(released);
            released.Clear();
        }

        internal static void Reset()
        {
            foreach (HashSet<KeyCode> keys in new[] { held, pressed, released, down, up }) keys.Clear();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>"Horizontal" is D minus A and "Vertical" W minus S, with no smoothing.</summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        public static float GetAxisRaw(string axisName) =>
            axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : axisName == "Vertical" ? Axis(KeyCode.W, KeyCode.S) : 0;

        static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Keeps the parameters set; a trigger reads back as a true bool.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        /// <summary>An index past positionCount is logged and ignored.</summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index < positions.Length) positions[index] = position;
            else Debug.LogError("LineRenderer.SetPosition index out of bounds");
        }

        public Vector3 GetPosition(int index) => positions[index];
    }

    /// <summary>A blank placeholder.</summary>
    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    /// <summary>Draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary>A blank clip: only its length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays its clip silently: isPlaying holds until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        float endsAt = float.NegativeInfinity;

        public void Play() => endsAt = Time.unscaledTime + (clip ? clip.length : 0);
        public bool isPlaying => Time.unscaledTime < endsAt;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>The host may set these; a few are there by default.</summary>
        public static Resolution[] resolutions { get; set; }
        public static Resolution currentResolution { get; set; }
        public static bool fullScreen { get; set; }

        static Screen() => Reset();

        internal static void Reset()
        {
            resolutions = new[] { Size(1280, 720), Size(1920, 1080), Size(2560, 1440) };
            currentResolution = Size(1920, 1080);
            fullScreen = true;
        }

        static Resolution Size(int width, int height) => new Resolution { width = width, height = height };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = Size(width, height);
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        /// <summary>Host: whether the game asked to quit.</summary>
        public static bool QuitRequested { get; internal set; }
        public static void Quit() => QuitRequested = true;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the exposed parameters set.</summary>
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>Loading a scene makes it the active one; the host gives the build order with Engine.SetBuildOrder.</summary>
    public static class SceneManager
    {
        internal static string[] buildOrder = new string[0];
        internal static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < buildOrder.Length) active = new Scene { name = buildOrder[sceneBuildIndex], buildIndex = sceneBuildIndex };
            else Debug.LogError($"Cannot load scene: invalid scene index {sceneBuildIndex}");
        }

        /// <summary>Names match ignoring case; an unknown name is logged and nothing loads.</summary>
        public static void LoadScene(string sceneName)
        {
            int index = Array.FindIndex(buildOrder, n => string.Equals(n, sceneName, StringComparison.OrdinalIgnoreCase));
            if (index >= 0) LoadScene(index);
            else Debug.LogError($"Scene '{sceneName}' is not in the build order");
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float min, max = 1, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>Kept within minValue and maxValue.</summary>
        public float value { get => current; set => current = Mathf.Clamp(value, min, Math.Max(min, max)); }
        public float normalizedValue => max == min ? 0 : (current - min) / (max - min);
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : UnityEngine.MonoBehaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) => this.text = text;
        }

        public List<OptionData> options = new List<OptionData>();
        /// <summary>The selected option's index; one with a placeholder shows -1 until a choice.</summary>
        public int value;

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options.Select(o => new OptionData(o)));
        /// <summary>There is no caption to draw.</summary>
        public void RefreshShownValue() { }
    }
}
