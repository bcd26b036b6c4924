/*
 * Tests for the level scripts, run on the stubbed engine. Each test builds its objects with the
 * Level helpers and the builders below, advances frames with Engine.Step, and plays the physics
 * engine's part by calling Physics.Enter, Stay and Exit on chosen colliders. It then checks
 * fields, active flags, scene names and, through Sounds, how many clips of a kind have played. The
 * step counts in the asserts fit a frame of 0.02 seconds: the enemy that dies half a second after
 * its last hit is still there after 24 steps and gone after 26.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : World
{
    const int GroundLayer = 3;

    static GameObject NewPlayer(Vector3 position)
    {
        // Tagged Player and moved to Level.PlayerLayer, so tag checks and the enemy's Isplayer
        // mask both find it.
        GameObject player = Level.Box("Player", position, tag: "Player");
        player.layer = Level.PlayerLayer;
        return player;
    }

    static Transform Point(float x, float y)
    {
        var point = new GameObject("Point");
        point.transform.position = new Vector3(x, y, 0);
        return point.transform;
    }

    /// <summary>An enemy with sight 10, attack range 3, walk range 5, a shot each second and 100 health; it needs the Player first.</summary>
    public static Enemy NewEnemy(Vector3 position)
    {
        GameObject body = Level.Box("Enemy", position);
        body.AddComponent<NavMeshAgent>();
        body.AddComponent<Animator>();
        var enemy = body.AddComponent<Enemy>();
        enemy.healthBar = Level.HealthBar();
        // Masks hold one bit per layer, the same way the physics stub reads them: a collider on
        // layer L counts only when layerMask & (1 << L) is not zero.
        enemy.Isplayer = 1 << Level.PlayerLayer;
        enemy.IsGround = 1 << GroundLayer;
        (enemy.sightRange, enemy.attackRange, enemy.Range, enemy.attackTime, enemy.attackForwardVelocity, enemy.health) = (10, 3, 5, 1, 10, 100);
        // The shot components go on the prefab, so each fired copy has a collider, a body for its
        // launch velocity and an EnemyOnHit. In the last test a firerate of 1 lets a shot expire
        // within 51 steps, so a firerate of 2 keeps the first shot alive past the one-second
        // attackTime, and the chase test can count two shots.
        enemy.projectile = Engine.Prefab("EnemyShot");
        enemy.projectile.AddComponent<BoxCollider>();
        enemy.projectile.AddComponent<Rigidbody>();
        enemy.projectile.AddComponent<EnemyOnHit>().firerate = 2;
        return enemy;
    }

    [Fact]
    public void AudioTrigger_plays_the_category_clip_at_the_position_until_it_ends()
    {
        AudioManager audio = Level.Audio();
        audio.AudioTrigger(AudioManager.SoundFXCat.Jump, new Vector3(1, 2, 3), 0.5f);
        audio.AudioTrigger(AudioManager.SoundFXCat.Enemy, Vector3.zero, 1);
        AudioSource[] sounds = Object.FindObjectsOfType<AudioSource>();
        Assert.Equal(new[] { "jumpAudio", "enemy" }, sounds.Select(s => s.clip.name));
        Near(new Vector3(1, 2, 3), sounds[0].transform.position);
        Assert.Equal(0.5f, sounds[0].volume);
        Assert.True(sounds[0].isPlaying);
        // After 49 steps both sources still exist and after 51 none do, so each is removed once
        // its clip has played out.
        Engine.Step(49);
        Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Length);
        Engine.Step(2);
        Assert.Empty(Object.FindObjectsOfType<AudioSource>());
    }

    [Fact]
    public void Only_the_player_picks_up_a_diamond_and_a_second_Manager_removes_itself()
    {
        Level.Audio();
        Manager manager = Level.NewManager(), second = Level.NewManager();
        GameObject diamond = Level.Box("Diamond", Vector3.zero, true), player = NewPlayer(Vector3.zero), rock = Level.Box("Rock", Vector3.zero);
        diamond.AddComponent<Diamond>();
        Engine.Step();
        Assert.True(second == null);
        Assert.Same(manager, Manager.instance);

        // A rock touching the trigger diamond leaves both the diamond and the score alone; only
        // the player collects.
        Physics.Enter(Body(rock), Body(diamond));
        Engine.Step();
        Assert.True(diamond);
        Assert.Equal(0, manager.score);
        Physics.Enter(Body(player), Body(diamond));
        // The score rises by 10 at once, inside the Enter call, together with the text and one
        // pickup clip; the diamond itself is gone only after the next step.
        Assert.Equal(10, manager.score);
        Assert.Equal("10", manager.diamondCountText.text);
        Assert.Equal(1, Sounds("diamondClips"));
        Engine.Step();
        Assert.False(diamond);
    }

    [Fact]
    public void The_spaceship_ends_the_level_only_at_the_goal()
    {
        Engine.SetBuildOrder("MainMenu", "LoadingScreen", "Level", "EndScreen");
        SceneManager.LoadScene("Level");
        Manager manager = Level.NewManager();
        GameObject ship = Level.Box("Spaceship", Vector3.zero, true), player = NewPlayer(Vector3.zero);
        ship.AddComponent<SpaceshipWin>().Goal = 20;
        manager.score = 10;
        Cursor.visible = false;
        // With score 10 below Goal 20 the touch does nothing: the scene stays Level and the cursor
        // stays hidden.
        Physics.Enter(Body(player), Body(ship));
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.False(Cursor.visible);
        manager.score = 20;
        Physics.Enter(Body(player), Body(ship));
        Assert.Equal("EndScreen", SceneManager.GetActiveScene().name);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void Checkpoints_take_over_from_each_other_and_the_kill_zone_sends_the_player_back()
    {
        Level.Audio();
        GameObject player = NewPlayer(Vector3.zero), first = Level.NewCheckpoint(new Vector3(0, 0, 4)), second = Level.NewCheckpoint(new Vector3(0, 0, 8));
        GameObject zone = Level.Box("KillZone", new Vector3(0, 0, 20), true), rock = Level.Box("Rock", new Vector3(0, 0, 20));
        zone.AddComponent<KillZone>();
        Engine.Step();
        Physics.Enter(Body(player), Body(first));
        // This second Enter reaches no script: the first Enter disables the checkpoint's collider,
        // and the physics stub skips a disabled collider, so only one clip plays.
        Physics.Enter(Body(player), Body(first));
        Assert.Equal("Reached", first.GetComponent<MeshRenderer>().material.name);
        Near(new Vector3(0, 0, 4), CheckpointManager.PreviousCheckPoint);
        Assert.False(Body(first).enabled);
        Assert.Equal(1, Sounds("checkPointAudio"));

        Physics.Enter(Body(player), Body(second));
        Assert.Equal("Reached", second.GetComponent<MeshRenderer>().material.name);
        Assert.Equal("Waiting", first.GetComponent<MeshRenderer>().material.name);
        Assert.True(Body(first).enabled);
        Near(new Vector3(0, 0, 8), CheckpointManager.PreviousCheckPoint);

        player.transform.position = new Vector3(0, 0, 20);
        Physics.Enter(Body(player), Body(zone));
        // The kill zone moves only the player, back to the latest checkpoint at z 8; the rock
        // stays at z 20, and one death clip plays.
        Physics.Enter(Body(rock), Body(zone));
        Near(new Vector3(0, 0, 8), player.transform.position);
        Near(new Vector3(0, 0, 20), rock.transform.position);
        Assert.Equal(1, Sounds("deathAudio"));
    }

    [Fact]
    public void Damage_lowers_health_and_bar_and_at_zero_respawns_at_full_health()
    {
        var health = NewPlayer(Vector3.zero).AddComponent<PlayerHealth>();
        HealthBar bar = health.healthBar = Level.HealthBar();
        Engine.Step();
        // 30 damage from 100 leaves 70; the slider shows the raw health, and the fill takes the
        // gradient colour at 70 / 100 = 0.7.
        health.TakeDamage(30);
        Assert.Equal(70, health.currentHealth);
        Assert.Equal(70, bar.slider.value);
        Assert.Equal(bar.gradient.Evaluate(0.7f), bar.fill.color);

        CheckpointManager.PreviousCheckPoint = new Vector3(1, 2, 3);
        health.TakeDamage(70);
        Near(new Vector3(1, 2, 3), health.transform.position);
        Assert.Equal(100, health.currentHealth);
        Assert.Equal(100, bar.slider.value);
    }

    [Fact]
    public void A_laser_burns_the_player_staying_in_it_each_time_its_timer_comes_due()
    {
        Level.Audio();
        GameObject player = NewPlayer(Vector3.zero), laser = Level.Box("Laser", Vector3.zero, true);
        var health = player.AddComponent<PlayerHealth>();
        health.healthBar = Level.HealthBar();
        int[] Burn(GameObject laser, float timer)
        {
            var beam = laser.AddComponent<lazer>();
            beam.Damage = 10;
            beam.Timer = timer;
            return Enumerable.Range(0, 12).Select(_ =>
            {
                Engine.Step();
                // Here laser is Burn's parameter, not the outer variable, so the second run stays
                // in touch with the new box.
                Physics.Stay(Body(player), Body(laser));
                return health.currentHealth;
            }).ToArray();
        }
        // With a timer of 0.095 the first burn comes on the sixth frame and the next one six
        // frames later, 10 damage each; each burn plays one damage clip.
        Assert.Equal(new[] { 100, 100, 100, 100, 100, 90, 90, 90, 90, 90, 90, 80 }, Burn(laser, 0.095f));
        Assert.Equal(2, Sounds("damageTaken"));

        // A timer that comes due between two frames still burns once a cycle.
        laser.SetActive(false);
        // With a timer of 0.105 each burn waits one frame longer: the seventh frame burns health
        // from 80 to 70, and the twelve frames hold no second burn.
        Assert.Equal(new[] { 80, 80, 80, 80, 80, 80, 70, 70, 70, 70, 70, 70 }, Burn(Level.Box("Laser", Vector3.zero, true), 0.105f));
    }

    [Fact]
    public void The_laser_button_turns_the_lasers_off_while_pressed_and_on_timeTill_after()
    {
        GameObject player = NewPlayer(Vector3.zero), pad = Level.Box("Button", Vector3.zero, true), group = new GameObject("Lasers");
        var button = pad.AddComponent<lazer_button>();
        button.timeTill = 0.5f;
        Engine.SetField(new GameObject("LazerManager").AddComponent<LazerManager>(), "group", group);
        Engine.Step();
        Assert.True(group.activeSelf);
        // A single Stay presses the button. After 23 more steps the lasers are still off, and by
        // 26 steps the timeTill of 0.5 seconds has run out and they are back on.
        Physics.Stay(Body(player), Body(pad));
        Engine.Step(23);
        Assert.False(button.active);
        Assert.False(group.activeSelf);
        Engine.Step(3);
        Assert.True(button.active);
        Assert.True(group.activeSelf);
    }

    [Fact]
    public void A_platform_ping_pongs_through_its_points_sounding_on_the_way_up_to_inner_points()
    {
        var platform = new GameObject("Platform").AddComponent<PlatformMoving>();
        platform.points = new[] { Point(0, 0), Point(0, 2), Point(0, 4) };
        (platform.startPoint, platform.speed, platform.audioManager, platform.movingUpSoundCategory) = (5, 10, Level.Audio(), AudioManager.SoundFXCat.Lift);
        float Height() => platform.transform.position.y;
        Engine.Step();
        // The first step leaves the platform at 3.8, 0.2 under the top point and moving down at
        // 0.2 a step.
        Assert.Equal(3.8f, Height(), 3);
        // Twenty steps of 0.2 cover the 4 units down to the bottom point, and moving down plays no
        // lift clip.
        Engine.Step(19);
        Assert.Equal(0, Height(), 3);
        Assert.Equal(0, Sounds("liftClips"));
        Engine.Step();
        Assert.Equal(0.2f, Height(), 3);
        Assert.Equal(1, Sounds("liftClips"));
        // On the way up, a clip plays on each step headed for the inner point at height 2. The ten
        // steps from 0.2 to 2.0 give ten clips, and the step to 2.2, now headed for the top end
        // point, plays none.
        Engine.Step(10);
        Assert.Equal(2.2f, Height(), 3);
        Assert.Equal(10, Sounds("liftClips"));
    }

    [Fact]
    public void A_trigger_starts_the_platform_and_a_rider_moves_with_it_until_it_leaves()
    {
        GameObject deck = Level.Box("Deck", Vector3.zero), rider = Level.Box("Rider", new Vector3(0, 1, 0));
        var sensor = deck.AddComponent<BoxCollider>();
        sensor.isTrigger = true;
        var moving = deck.AddComponent<PlatformMoving>();
        moving.points = new[] { Point(0, 0), Point(10, 0) };
        moving.speed = 5;
        deck.AddComponent<TriggerPlatform>();
        var parent = deck.AddComponent<ParentPlatform>();
        (parent.audioManager, parent.collisionSoundCategory) = (Level.Audio(), AudioManager.SoundFXCat.HitGround);
        Engine.Step();
        moving.canMove = false;
        Physics.Enter(Body(rider), sensor);
        Assert.True(moving.canMove);

        Physics.Enter(Body(rider), Body(deck));
        Assert.Equal(1, Sounds("groundedAudio"));
        Engine.Step(10);
        // At speed 5 each step moves 0.1 along x, so ten carried steps take the rider from x 0 to
        // x 1.
        Near(new Vector3(1, 1, 0), rider.transform.position);
        Physics.Exit(Body(rider), Body(deck));
        Engine.Step(10);
        // After Exit the rider stays at x 1 while the deck goes on: 0.1 from the first step plus
        // twenty more steps of 0.1 make 2.1.
        Near(new Vector3(1, 1, 0), rider.transform.position);
        Near(new Vector3(2.1f, 0, 0), deck.transform.position);
    }

    [Fact]
    public void Pressure_buttons_reveal_or_open_while_a_player_or_box_stands_on_them()
    {
        GameObject player = NewPlayer(Vector3.zero), crate = Level.Box("Crate", Vector3.zero, tag: "Box"), rock = Level.Box("Rock", Vector3.zero);
        GameObject bridgePad = Level.Box("BridgeButton", Vector3.zero, true), doorPad = Level.Box("DoorButton", Vector3.zero, true);
        GameObject bridge = new GameObject("Bridge"), door = new GameObject("Door");
        (bridgePad.AddComponent<Buttons>().Activate, bridgePad.GetComponent<Buttons>().revealable) = (bridge, true);
        (doorPad.AddComponent<Buttons>().Activate, doorPad.GetComponent<Buttons>().door) = (door, true);
        Engine.Step();
        Physics.Stay(Body(rock), Body(bridgePad));
        Physics.Stay(Body(rock), Body(doorPad));
        Assert.Equal((false, true), (bridge.activeSelf, door.activeSelf));
        // A player on the bridge pad shows the bridge, and a crate tagged Box on the door pad
        // hides the door; Exit undoes both.
        Physics.Stay(Body(player), Body(bridgePad));
        Physics.Stay(Body(crate), Body(doorPad));
        Assert.Equal((true, false), (bridge.activeSelf, door.activeSelf));
        Physics.Exit(Body(player), Body(bridgePad));
        Physics.Exit(Body(crate), Body(doorPad));
        Assert.Equal((false, true), (bridge.activeSelf, door.activeSelf));
    }

    [Fact]
    public void An_enemy_wanders_only_to_points_over_ground()
    {
        NewPlayer(new Vector3(100, 0, 0));
        GameObject ground = Level.Box("Ground", new Vector3(0, -1.5f, 0));
        ground.layer = GroundLayer;
        // The ground is a 20 by 1 by 20 slab just under y 0 at the origin. The walker's 5-unit
        // wander area lies over it, while the stray at (50, 0, 50) has nothing below.
        ground.GetComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        Enemy walker = NewEnemy(Vector3.zero), stray = NewEnemy(new Vector3(50, 0, 50));
        Engine.Step();
        Vector3 point = walker.agent.destination;
        Assert.Equal(walker.Walking, point);
        Assert.NotEqual(Vector3.zero, point);
        Assert.True(point.x >= -5 && point.x <= 5 && point.y == 0 && point.z >= -5 && point.z <= 5);
        Assert.True(walker.GetComponent<Animator>().GetBool("isWalking"));
        // The stray finds no ground under any point it picks, so its destination stays at the zero
        // default.
        Assert.Equal(Vector3.zero, stray.agent.destination);
    }

    [Fact]
    public void An_enemy_chases_in_sight_and_shoots_at_the_player_in_range_once_per_attackTime()
    {
        Level.Audio();
        GameObject player = NewPlayer(new Vector3(6, 0, 0));
        Enemy enemy = NewEnemy(Vector3.zero);
        Engine.Step();
        // At distance 6 the player is inside sight range 10 but outside attack range 3, so the
        // enemy heads for it and fires nothing.
        Near(player.transform.position, enemy.agent.destination);
        Assert.Empty(Object.FindObjectsOfType<EnemyOnHit>());

        player.transform.position = new Vector3(2, 0, 0);
        Engine.Step();
        Near(Vector3.zero, enemy.agent.destination);
        Near(Vector3.right, enemy.transform.forward);
        Assert.True(enemy.GetComponent<Animator>().GetBool("isShooting"));
        EnemyOnHit shot = Assert.Single(Object.FindObjectsOfType<EnemyOnHit>());
        // The shot appears one unit ahead of the enemy and one up, with velocity equal to forward
        // times an attackForwardVelocity of 10.
        Near(new Vector3(1, 1, 0), shot.transform.position);
        Near(new Vector3(10, 0, 0), shot.GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, Sounds("enemyproj"));
        Engine.Step(48);
        Assert.Single(Object.FindObjectsOfType<EnemyOnHit>());
        Engine.Step(4);
        Assert.Equal(2, Object.FindObjectsOfType<EnemyOnHit>().Length);
    }

    [Fact]
    public void A_damaged_enemy_shows_it_and_at_zero_dies_half_a_second_later()
    {
        Level.Audio();
        NewPlayer(new Vector3(100, 0, 0));
        Enemy enemy = NewEnemy(Vector3.zero);
        Engine.Step();
        enemy.TakeDamage(30);
        Assert.Equal(70, enemy.currentHealth);
        Assert.Equal(70, enemy.healthBar.slider.value);
        // Health reaches 0, but the enemy lasts 24 more steps and is gone by 26, about half a
        // second, with one death clip.
        enemy.TakeDamage(70);
        Engine.Step(24);
        Assert.True(enemy);
        Engine.Step(2);
        Assert.False(enemy);
        Assert.Equal(1, Sounds("Enemydie"));
    }

    [Fact]
    public void An_enemy_shot_hurts_the_object_named_Player_breaks_on_walls_and_expires()
    {
        GameObject player = NewPlayer(Vector3.zero), wall = Level.Box("Wall", Vector3.zero, tag: "wall"), rock = Level.Box("Rock", Vector3.zero);
        var health = player.AddComponent<PlayerHealth>();
        health.healthBar = Level.HealthBar();
        EnemyOnHit[] shots = Enumerable.Range(0, 3).Select(_ =>
        {
            GameObject shot = Level.Box("Shot", Vector3.zero);
            shot.AddComponent<Rigidbody>();
            var hit = shot.AddComponent<EnemyOnHit>();
            (hit.Damage, hit.firerate) = (20, 1);
            return hit;
        }).ToArray();
        Engine.Step();
        Physics.Enter(Body(shots[0].gameObject), Body(player));
        Physics.Enter(Body(shots[1].gameObject), Body(wall));
        Physics.Enter(Body(shots[2].gameObject), Body(rock));
        Assert.Equal(80, health.currentHealth);
        Engine.Step();
        // The shots that hit the player and the wall are gone after the next step; the one that
        // hit the rock stays until its firerate of 1 runs out, within 51 steps.
        Assert.Equal(new[] { false, false, true }, shots.Select(s => (bool)s));
        Engine.Step(50);
        Assert.False(shots[2]);
    }
}
