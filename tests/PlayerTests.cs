/*
 * Exercises the player's components in the test World. Tests build scenes with the Level helpers,
 * press and release keys through Input, advance time with Engine.Step and fake contacts with
 * Physics.Enter and Exit. They then check positions, velocities, animator flags and how many named
 * sounds are playing. The constructor gives each test a main camera, audio and a player at the
 * origin, after the base class has reset the engine and the game's static flags. The expected
 * distances assume 0.02 s per step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : World
{
    readonly Camera camera;
    readonly GameObject player;

    /// <summary>
    /// The camera and audio are created before the player, so every test has the main camera and
    /// the clips that the Sounds counts read.
    /// </summary>
    public PlayerTests()
    {
        camera = Level.MainCamera();
        Level.Audio();
        player = Level.NewPlayer(Vector3.zero);
    }

    Rigidbody Rb => player.GetComponent<Rigidbody>();

    [Fact]
    public void W_walks_along_the_camera_yaw_with_a_footstep_every_035_seconds()
    {
        // With yaw 90 the camera faces +x. Fifty steps at 0.02 s make one second, so W should
        // carry the player 5 units along x. That second holds two whole 0.35 s footstep intervals.
        camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        Input.Press(KeyCode.W);
        Engine.Step(50);
        Near(new Vector3(5, 0, 0), player.transform.position);
        Assert.Equal(90, player.transform.eulerAngles.y, 3);
        Assert.Equal(2, Sounds("footSteps"));
    }

    [Fact]
    public void No_key_or_a_hooked_swing_leaves_the_player_where_it_is()
    {
        // The first twenty steps have no key held. The next twenty hold W while Swing.hooked is
        // set. Neither may move the player or play a footstep.
        Engine.Step(20);
        Swing.hooked = true;
        Input.Press(KeyCode.W);
        Engine.Step(20);
        Near(Vector3.zero, player.transform.position);
        Assert.Equal(0, Sounds("footSteps"));
    }

    [Fact]
    public void Space_jumps_only_from_the_ground_and_contacts_stop_the_body()
    {
        player.transform.position = new Vector3(1, 2, 3);
        GameObject ground = Level.Box("Ground", new Vector3(1, 1, 3), tag: "Ground");
        // In the air, Space still records the current position as the previous checkpoint, but
        // gives no velocity and no jump sound.
        Tap(KeyCode.Space);
        Assert.Equal(new Vector3(1, 2, 3), CheckpointManager.PreviousCheckPoint);
        Near(Vector3.zero, Rb.velocity);
        Assert.Equal(0, Sounds("jumpAudio"));

        Rb.velocity = Vector3.one;
        // Landing on a box tagged Ground sets isGrounded, clears the velocity set just before and
        // plays the grounded sound once.
        Physics.Enter(Body(player), Body(ground));
        Assert.True(player.GetComponent<PlayerMovement>().isGrounded);
        Near(Vector3.zero, Rb.velocity);
        Assert.Equal(1, Sounds("groundedAudio"));
        Tap(KeyCode.Space);
        Assert.Equal(0, Rb.velocity.x, 3);
        Assert.Equal(7.83f, Rb.velocity.y, 2);
        Assert.Equal(1, Sounds("jumpAudio"));

        Physics.Exit(Body(player), Body(ground));
        Assert.False(player.GetComponent<PlayerMovement>().isGrounded);
        Swing.hooked = true;
        // While hooked, touching a wall must not stop the body, so the upward jump speed stays.
        Physics.Enter(Body(player), Body(Level.Box("Wall", Vector3.zero)));
        Assert.Equal(7.83f, Rb.velocity.y, 2);
    }

    [Fact]
    public void CharacterController_moves_along_the_input_while_the_model_turns_smoothly()
    {
        var body = new GameObject("Body");
        var movement = body.AddComponent<Movement>();
        movement.controller = body.AddComponent<CharacterController>();
        movement.cam = camera.transform;
        Engine.Step(5);
        Near(Vector3.zero, body.transform.position);

        Input.Press(KeyCode.D);
        Engine.Step();
        // D moves the controller at 6 units per second. One 0.02 s step gives 0.12 along x, while
        // the model has only partly turned toward 90 degrees.
        Near(new Vector3(6 * 0.02f, 0, 0), body.transform.position);
        Assert.InRange(body.transform.eulerAngles.y, 1, 89);
        Engine.Step(50);
        Assert.Equal(90, body.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void Animator_follows_the_keys_on_the_ground_and_shows_air_and_landing()
    {
        var animator = player.GetComponent<Animator>();
        GameObject ground = Level.Box("Ground", Vector3.zero, tag: "Ground");
        // Order of the animator bools compared below. Each expected array lines up with these
        // names index by index.
        string[] names = { "Walking", "Left", "Right", "Back", "Jumping", "Throw", "inAir", "Landing" };
        Input.Press(KeyCode.W);
        Engine.Step();
        // Before touching ground, only Jumping and inAir are expected, even with W held.
        Assert.Equal(new[] { false, false, false, false, true, false, true, false }, names.Select(animator.GetBool));

        Physics.Enter(Body(player), Body(ground));
        Input.Press(KeyCode.D);
        Input.Press(KeyCode.Space);
        Input.Press(KeyCode.Mouse1);
        Engine.Step();
        // On the ground, D with Space and Mouse1 sets Walking, Right, Jumping, Throw and Landing.
        // Left stays false.
        Assert.Equal(new[] { true, false, true, false, true, true, false, true }, names.Select(animator.GetBool));
        Engine.Step();
        // One step later only the walking flags stay.
        Assert.Equal(new[] { true, false, true, false, false, false, false, false }, names.Select(animator.GetBool));
        GameObject step = Level.Box("Step", Vector3.zero, tag: "Ground");
        // The step box is entered before the ground is left, so the player stays grounded across
        // the change and the flags do not move.
        Physics.Enter(Body(player), Body(step));
        Physics.Exit(Body(player), Body(ground));
        Engine.Step();
        Assert.Equal(new[] { true, false, true, false, false, false, false, false }, names.Select(animator.GetBool));
        Physics.Exit(Body(player), Body(step));
        Assert.False(player.GetComponent<PlayerMovement>().isGrounded);
    }

    [Fact]
    public void Cameras_look_level_at_the_player_and_follow_it()
    {
        var orientation = new GameObject("Orientation");
        var look = camera.gameObject.AddComponent<ThirdPersonCam>();
        look.orientation = orientation.transform;
        look.player = player.transform;
        camera.transform.position = new Vector3(-10, 5, 0);
        var follower = new GameObject("Follow Camera").AddComponent<FollowCam>();
        follower.thePlayer = player;
        player.transform.position = new Vector3(0, 1, 10);
        Engine.Step();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        // The camera sits at (-10, 5, 0) and the player at (0, 1, 10). The height is dropped, so
        // orientation faces (10, 0, 10) normalized.
        Near(new Vector3(10, 0, 10).normalized, orientation.transform.forward);
        // The follow camera is expected at the player's position plus (0, 2, -5).
        Near(new Vector3(0, 3, 5), follower.transform.position);
    }

    [Fact]
    public void Swing_hooks_a_grappleable_point_pulls_forward_and_lets_go()
    {
        GameObject beam = Level.Box("Beam", new Vector3(0, 0, 10));
        beam.layer = 8;
        var prediction = new GameObject("Prediction");
        var swing = new GameObject("Gear").AddComponent<Swing>();
        LineRenderer rope = swing.lr = swing.gameObject.AddComponent<LineRenderer>();
        swing.cam = camera.transform;
        swing.player = swing.hookTip = swing.orientation = player.transform;
        swing.rb = Rb;
        // Layer 8 holds the beam, so the mask 1 << 8 makes only the beam grappleable.
        swing.whatIsGrappleable = 1 << 8;
        swing.predictionPoint = prediction.transform;
        swing.horizontalThrustForce = 100;
        // Engine.SetField writes these fields by name.
        foreach (var (field, value) in new[] { ("springMaxDis", 0.8f), ("springMinDis", 0.25f), ("spring", 4.5f), ("damper", 7f), ("massScale", 4.5f) })
            Engine.SetField(swing, field, value);
        // Facing away from the beam finds no point, so the prediction marker is hidden. Facing
        // forward finds the hit point at z 9.5.
        camera.transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Step();
        Assert.False(prediction.activeSelf);
        camera.transform.rotation = Quaternion.identity;
        Engine.Step();
        Assert.True(prediction.activeSelf);
        Near(new Vector3(0, 0, 9.5f), prediction.transform.position);

        Input.Press(KeyCode.Mouse0);
        Engine.Step();
        var joint = player.GetComponent<SpringJoint>();
        Near(new Vector3(0, 0, 9.5f), joint.connectedAnchor);
        // The joint distances scale with the 9.5 hook distance: 0.8 × 9.5 = 7.6 and 0.25 × 9.5 =
        // 2.375. The other three are copied as set.
        Assert.Equal(new[] { 7.6f, 2.375f, 4.5f, 7f, 4.5f }, new[] { joint.maxDistance, joint.minDistance, joint.spring, joint.damper, joint.massScale });
        Assert.Equal(1, Sounds("hookpointAudio"));
        Assert.Equal(2, rope.positionCount);
        Near(player.transform.position, rope.GetPosition(0));
        Near(new Vector3(0, 0, 9.5f), rope.GetPosition(1));
        Assert.True(Swing.hooked);
        Input.Press(KeyCode.W);
        Engine.Step();
        // Holding W while hooked adds forward thrust: 100 × 0.02 × 0.02 = 0.04 along z after one
        // step.
        Near(new Vector3(0, 0, 100 * 0.02f * 0.02f), Rb.velocity);

        Input.Release(KeyCode.W);
        Input.Release(KeyCode.Mouse0);
        Engine.Step();
        // Unity's overloaded == also treats a destroyed component as null.
        Assert.True(player.GetComponent<SpringJoint>() == null);
        Assert.Equal(0, rope.positionCount);
        Assert.False(Swing.hooked);
    }

    [Fact]
    public void Mouse1_throws_a_stone_once_per_firerate()
    {
        // The first tap spawns a stone one unit up and ahead, moving at 20 along z. A second tap
        // right away spawns none. After 25 more steps a tap spawns a second stone.
        Tap(KeyCode.Mouse1);
        OnHit stone = Object.FindObjectOfType<OnHit>();
        Near(new Vector3(0, 1, 1), stone.transform.position);
        Near(new Vector3(0, 0, 20), stone.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, Sounds("projectiles"));
        Tap(KeyCode.Mouse1);
        Assert.Single(Object.FindObjectsOfType<OnHit>());
        Engine.Step(25);
        Tap(KeyCode.Mouse1);
        Assert.Equal(2, Object.FindObjectsOfType<OnHit>().Length);
    }

    [Fact]
    public void A_stone_damages_enemies_sticks_to_walls_and_expires()
    {
        OnHit stone = Stone();
        Enemy enemy = LevelTests.NewEnemy(new Vector3(50, 0, 50));
        Engine.Step();
        // The enemy is not yet tagged Enemy. One hit of 25 leaves 75 health, and the stone
        // survives.
        Physics.Enter(Body(stone.gameObject), Body(enemy.gameObject));
        Assert.Equal(75, enemy.currentHealth);
        GameObject wall = Level.Box("Wall", new Vector3(0, 0, 5), tag: "wall");
        Physics.Enter(Body(stone.gameObject), Body(wall));
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ
            | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ, stone.Projectile.constraints);
        // A stone hitting a wall-tagged box freezes every position and rotation axis. It is
        // expected to stop at z 4.5, short of the wall at z 5.
        Near(new Vector3(0, 0, 4.5f), stone.transform.position);
        Engine.Step();
        Assert.True(stone);

        // Once tagged Enemy, a hit removes the stone within a step.
        enemy.tag = "Enemy";
        Physics.Enter(Body(stone.gameObject), Body(enemy.gameObject));
        Engine.Step();
        Assert.False(stone);
        OnHit second = Stone();
        // An unused stone still exists after 50 steps and is gone two steps later.
        Engine.Step(50);
        Assert.True(second);
        Engine.Step(2);
        Assert.False(second);
    }

    /// <summary>
    /// Builds a stone at z 3 with a Rigidbody and an OnHit that deals 25 damage, with firerate 1.
    /// </summary>
    static OnHit Stone()
    {
        GameObject stone = Level.Box("Stone", new Vector3(0, 0, 3));
        stone.AddComponent<Rigidbody>();
        var hit = stone.AddComponent<OnHit>();
        hit.Damage = 25;
        hit.firerate = 1;
        return hit;
    }
}
