// The start: plays the engine's part for one level on the stand-in in stubs/. It gives the scene build
// order, builds the level in code from the game's own classes (clips and materials are blank
// placeholders), then runs frames with W held, telling the engine which boxes the player touches,
// until EndScreen is loaded. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level
{
    public const int PlayerLayer = 6;
    public GameObject Player, Checkpoint;
    public Camera Camera;
    readonly HashSet<Collider> touching = new HashSet<Collider>();

    /// <summary>A blank clip of one second.</summary>
    public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    public static GameObject Box(string name, Vector3 position, bool trigger = false, string tag = "Untagged")
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = position;
        box.AddComponent<BoxCollider>().isTrigger = trigger;
        return box;
    }

    /// <summary>An AudioManager whose audioObject prefab carries ControlAudio; each category's clip is named after its array.</summary>
    public static AudioManager Audio()
    {
        GameObject prefab = Engine.Prefab("AudioObject");
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<ControlAudio>().myClip = Clip("enemy");
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.audioObject = prefab;
        foreach (var field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip[])))
            field.SetValue(audio, new[] { Clip(field.Name) });
        return audio;
    }

    public static Camera MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        return camera.AddComponent<Camera>();
    }

    public static HealthBar HealthBar()
    {
        var bar = new GameObject("HealthBar").AddComponent<HealthBar>();
        bar.slider = bar.gameObject.AddComponent<Slider>();
        bar.fill = bar.gameObject.AddComponent<Image>();
        bar.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) } };
        return bar;
    }

    /// <summary>The player: named and tagged Player, on its layer, with a body, walking, health, animation and a stone to throw.</summary>
    public static GameObject NewPlayer(Vector3 position)
    {
        GameObject player = Box("Player", position, tag: "Player");
        player.layer = PlayerLayer;
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerMovement>();
        player.AddComponent<PlayerHealth>().healthBar = HealthBar();
        player.AddComponent<Animator>();
        player.AddComponent<animationStateController>();
        GameObject stone = Engine.Prefab("Stone");
        stone.AddComponent<BoxCollider>();
        var hit = stone.AddComponent<OnHit>();
        hit.firerate = 3;
        hit.Damage = 25;
        var thrower = player.AddComponent<Projectile>();
        thrower.projectile = stone.AddComponent<Rigidbody>();
        thrower.projectilespeed = 20;
        thrower.firerate = 0.5f;
        return player;
    }

    public static Manager NewManager()
    {
        var manager = new GameObject("Manager").AddComponent<Manager>();
        manager.diamondCountText = new GameObject("DiamondCount").AddComponent<TextMeshProUGUI>();
        return manager;
    }

    /// <summary>A checkpoint pad whose materials are named Reached (color1) and Waiting (color2).</summary>
    public static GameObject NewCheckpoint(Vector3 position)
    {
        GameObject pad = Box("Checkpoint", position, true);
        pad.AddComponent<MeshRenderer>();
        var checkpoint = pad.AddComponent<Checkpoint>();
        Engine.SetField(checkpoint, "color1", new Material("Reached"));
        Engine.SetField(checkpoint, "color2", new Material("Waiting"));
        return pad;
    }

    /// <summary>Along +Z: the player, a checkpoint, two diamonds and the spaceship (Goal 20); the kill zone lies to the right of the second diamond.</summary>
    public static Level Build()
    {
        Engine.SetBuildOrder("MainMenu", "LoadingScreen", "Level", "EndScreen");
        SceneManager.LoadScene("Level");
        var level = new Level { Camera = MainCamera() };
        Audio();
        NewManager();
        level.Player = NewPlayer(Vector3.zero);
        level.Camera.gameObject.AddComponent<FollowCam>().thePlayer = level.Player;
        level.Checkpoint = NewCheckpoint(new Vector3(0, 0, 4));
        foreach (float z in new[] { 8f, 12f }) Box("Diamond", new Vector3(0, 0, z), true).AddComponent<Diamond>();
        Box("KillZone", new Vector3(6, 0, 12), true).AddComponent<KillZone>();
        Box("Spaceship", new Vector3(0, 0, 20), true).AddComponent<SpaceshipWin>().Goal = 20;
        return level;
    }

    /// <summary>The engine's contact pass: tells Physics where the player's box begins or stops overlapping another box.</summary>
    public void Contacts()
    {
        var body = Player.GetComponent<BoxCollider>();
        foreach (BoxCollider other in UnityEngine.Object.FindObjectsOfType<BoxCollider>())
        {
            if (other == body) continue;
            Vector3 gap = body.transform.position + body.center - other.transform.position - other.center, reach = (body.size + other.size) / 2;
            bool overlaps = Mathf.Abs(gap.x) < reach.x && Mathf.Abs(gap.y) < reach.y && Mathf.Abs(gap.z) < reach.z;
            if (overlaps && touching.Add(other)) Physics.Enter(body, other);
            else if (!overlaps && touching.Remove(other)) Physics.Exit(body, other);
        }
    }

    /// <summary>Runs frames, each with its contact pass, until done holds; false if it did not within maxFrames.</summary>
    public bool RunUntil(Func<bool> done, int maxFrames = 1000)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            Engine.Step();
            Contacts();
            if (done()) return true;
        }
        return false;
    }
}

public static class Program
{
    public static int Main()
    {
        Level level = Level.Build();
        Transform player = level.Player.transform;
        Input.Press(KeyCode.W);
        bool done = level.RunUntil(() => player.position.z >= 12);
        // The player looks right, toward the kill zone, then ahead again after the respawn.
        level.Camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        done &= level.RunUntil(() => player.position == level.Checkpoint.transform.position);
        Console.WriteLine($"respawned at the checkpoint {player.position}");
        level.Camera.transform.rotation = Quaternion.identity;
        done &= level.RunUntil(() => SceneManager.GetActiveScene().name == "EndScreen");
        Input.Release(KeyCode.W);
        Console.WriteLine($"score: {Manager.instance.score}");
        Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}");
        return done ? 0 : 1;
    }
}
