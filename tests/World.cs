using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset world, with the game's static state at its start values.</summary>
public abstract class World
{
    protected World()
    {
        Engine.Reset();
        Swing.hooked = false;
        PauseMenu.GameIsPaused = false;
        CheckpointManager.PreviousCheckPoint = Vector3.zero;
    }

    /// <summary>Sounds still playing whose clip came from the named AudioManager array (Level.Audio names them so).</summary>
    protected static int Sounds(string clips) => Object.FindObjectsOfType<ControlAudio>().Count(c => c.myClip.name == clips);

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

    protected static Collider Body(GameObject g) => g.GetComponent<Collider>();

    /// <summary>A key pressed for one frame and released in the next.</summary>
    protected static void Tap(KeyCode key)
    {
        Input.Press(key);
        Engine.Step();
        Input.Release(key);
        Engine.Step();
    }
}
