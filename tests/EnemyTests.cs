/*
 * Tests the enemy components through the shared GameTest helpers. Each test builds objects,
 * advances the fixed-step clock with Frames or Seconds, then checks positions, animator flags,
 * lives, log counts or which components remain. Patroller assembles the patrolling shooter that
 * three tests reuse, with AI_Moving, AI_EnemyFinder and SimpleShot linked to each other on one
 * object. InLevelWithPlayer gives the hit tests a loaded level with 3 lives, hearts, a level
 * switcher and a player, so a landed shot shows up as lifes dropping from 3 to 2.
 */
using UnityEngine;
using Xunit;

/// <summary>Patrolling and shooting enemies, the sniper and the tower, the dash.</summary>
public class EnemyTests : GameTest
{
    /// <summary>An enemy that patrols from -2 to 2, looks 4 ahead and shoots.</summary>
    static AI_Moving Patroller()
    {
        var enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.AddComponent<Animator>();
        var moving = enemy.AddComponent<AI_Moving>();
        moving.left = Point(-2, 0);
        moving.right = Point(2, 0);
        // Starting with the right point as target makes the first leg run rightward from the
        // origin, and the patrol test's timing rests on that.
        moving.target = moving.right;
        moving.speed = 4;
        moving.timeToWait = 0.5f;
        moving.isActivated = true;
        var finder = enemy.AddComponent<AI_EnemyFinder>();
        // The finder points back at the mover and the shot at the finder. These links are set by
        // hand, so each component must exist before the one that refers to it.
        finder.moving = moving;
        finder.isActive = true;
        // A reach of 4 from the origin covers the player placed at x 3 in the shooting test, but
        // not one moved to x 30.
        finder.distance = 4;
        var shot = enemy.AddComponent<SimpleShot>();
        shot.finder = finder;
        shot.timeFinish = 0.5f;
        return moving;
    }

    [Fact]
    public void An_enemy_patrols_waits_at_each_end_and_turns()
    {
        Boot();
        var moving = Patroller();
        var anim = moving.GetComponent<Animator>();

        // At speed 4 the 2 units to the right point take about 0.5 s. At 0.6 s the enemy is
        // therefore expected to stand at that end, idle and facing +x, partway through its 0.5 s
        // wait.
        Seconds(0.6f);
        Assert.Equal(moving.right.position, moving.transform.position);
        Assert.False(anim.GetBool("Walking"));
        Assert.Equal(2.5f, moving.transform.localScale.x);
        // By 1.1 s the wait has ended, so it walks again with its scale flipped to -2.5 and x
        // already below 2.
        Seconds(0.5f);
        Assert.True(anim.GetBool("Walking"));
        Assert.Equal(-2.5f, moving.transform.localScale.x);
        Assert.True(moving.transform.position.x < 2);
    }

    [Fact]
    public void An_enemy_that_sees_the_player_stops_shoots_again_while_in_line_then_walks_on()
    {
        Boot();
        var moving = Patroller();
        var player = Body("Player", 3, 0);
        // Two frames are enough for the finder to notice the player and halt the patrol.
        Frames(2);
        Assert.False(moving.isActivated);
        Assert.True(moving.GetComponent<Animator>().GetBool("Shot"));

        // With timeFinish 0.5, staying in line for 0.6 s is expected to log exactly one repeat
        // shot.
        Seconds(0.6f);
        Assert.Equal(1, Logged("shot again!"));
        // Once the player is moved out of reach, both the patrol and the finder should resume
        // within 0.5 s.
        player.transform.position = new Vector3(30, 0, 0);
        Seconds(0.5f);
        Assert.True(moving.isActivated);
        Assert.True(moving.GetComponent<AI_EnemyFinder>().isActive);
    }

    /// <summary>In a level with hearts, a level switcher and the player standing at x.</summary>
    static GameController InLevelWithPlayer(float x)
    {
        var controller = InLevel(1, 1);
        Hearts();
        Make<InSceneLevelSwitcher>();
        Player(x, 0);
        return controller;
    }

    [Fact]
    public void A_shot_hits_the_player_on_the_side_the_shooter_faces()
    {
        var controller = InLevelWithPlayer(-3);
        var shooter = Make<SimpleShot>();
        // A negative x scale faces -x, toward the player at x -3, so this hit costs one of the 3
        // lives.
        shooter.transform.localScale = new Vector3(-2.5f, 1, 1);
        Frames(1);

        shooter.SendMessage("CheckHitbox", 5f);
        Assert.Equal(2, controller.lifes);
        // Facing +x, away from the player, the same call must leave lifes at 2.
        shooter.transform.localScale = new Vector3(2.5f, 1, 1);
        shooter.SendMessage("CheckHitbox", 5f);
        Assert.Equal(2, controller.lifes);
    }

    [Fact]
    public void The_ground_archers_arrow_flies_the_way_it_faces_and_costs_a_life()
    {
        var controller = InLevelWithPlayer(-5);
        var bullet = Prefab("Arrow");
        var arrow = bullet.AddComponent<AIArrow>();
        arrow.ground = true;
        arrow.speed = 10;
        arrow.rig = bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BoxCollider>().isTrigger = true;
        var archer = Make<AI_EnemyFinderArchGround>();
        archer.transform.localScale = new Vector3(-2.5f, 1, 1);
        archer.bullet = bullet;
        archer.instPosition = Point(-1, 0);
        Frames(1);

        // The arrow spawns at x -1 with speed 10, so it covers the 4 units to the player at x -5
        // in about 0.4 s.
        archer.SendMessage("ShotProjectile");
        Seconds(0.4f);
        Assert.Equal(2, controller.lifes);
    }

    [Fact]
    public void A_dying_enemy_stops_and_falls_the_way_it_was_hit()
    {
        Boot();
        var hitFromBehind = Patroller().gameObject.AddComponent<AI_Behaviour>();
        hitFromBehind.anim = hitFromBehind.GetComponent<Animator>();
        hitFromBehind.moving = hitFromBehind.GetComponent<AI_Moving>();
        hitFromBehind.finder = hitFromBehind.GetComponent<AI_EnemyFinder>();
        // The second enemy carries only an animator, which shows that die works without the patrol
        // parts.
        var hitFromFront = Make<AI_Behaviour>();
        hitFromFront.anim = hitFromFront.gameObject.AddComponent<Animator>();
        Frames(1);

        // The test expects a hit from -x to give the patroller DieBack and a hit from +x to give
        // the bare enemy DieFront. Two frames later the patroller has lost its mover and finder.
        hitFromBehind.die(new Vector3(-5, 0, 0));
        hitFromFront.die(new Vector3(5, 0, 0));
        Frames(2);

        Assert.True(hitFromBehind.anim.GetBool("DieBack"));
        Assert.True(hitFromFront.anim.GetBool("DieFront"));
        Assert.Null(hitFromBehind.GetComponent<AI_Moving>());
        Assert.Null(hitFromBehind.GetComponent<AI_EnemyFinder>());
    }

    [Fact]
    public void The_sniper_takes_its_area_and_shoots_at_most_once_a_delay_while_the_player_is_in_sight()
    {
        Boot();
        // The area is a 10 by 4 trigger at the origin. Within a second, the sniper tagged "Sniper"
        // at x 8 is expected to find it by that tag and raise the field-of-view alpha to 1.
        var area = Body("Untagged", 0, 0, 10, 4, trigger: true).AddComponent<SniperFinderActivatorArea>();
        area.SniperTag = "Sniper";
        area.scale = -1;
        area.alphaOffset = 1;
        area.fieldOfView = Make<SpriteRenderer>();
        // As a child of the area, the detection zone spans x -11 to -5, so a player at x -8 is
        // inside it.
        var zone = Body("Untagged", -8, 0, 6, 4, trigger: true);
        zone.transform.SetParent(area.transform);
        area.detectionZone = zone.AddComponent<PlayerDetectionTrigger>();
        var sniperBody = Body("Sniper", 8, 0);
        sniperBody.AddComponent<Rigidbody>();
        sniperBody.AddComponent<Animator>();
        var moving = sniperBody.AddComponent<AI_Moving>();
        moving.left = Point(0, 0);
        moving.right = Point(10, 0);
        moving.target = moving.left;
        moving.speed = 10;
        // A 100 s wait keeps the sniper from patrolling away, so only the player decides its
        // state.
        moving.timeToWait = 100;
        moving.isActivated = true;
        var sniper = sniperBody.AddComponent<AI_EnemyFinderSniper>();
        sniper.shotDelay = 1;
        sniper.line = sniperBody.AddComponent<LineRenderer>();
        sniper.lineRendereStartPoint = sniperBody.transform;
        Seconds(1);
        Assert.Same(area, sniper.finderActivatorArea);
        Assert.Equal(1, area.fieldOfView.color.a);

        var player = Body("Player", -8, 0);
        player.AddComponent<Rigidbody>();
        Frames(2);
        // This records the scheduled shot time after the sniper has aimed: its line ends on the
        // player and it faces -x.
        float next = sniper.timeNextShot;
        Assert.Equal(player.transform.position, sniper.line.GetPosition(1));
        Assert.Equal(-2.5f, sniper.transform.localScale.x);
        Seconds(2.5f);
        // With shotDelay 1, another 2.5 s should move the next shot exactly 2 later. That means
        // two shots in that time, not one per frame.
        Assert.Equal(next + 2, sniper.timeNextShot, 3);

        // Leaving the zone restores the patrol and resets the end of the aim line to zero.
        player.transform.position = new Vector3(-30, 0, 0);
        Frames(2);
        Assert.True(moving.isActivated);
        Assert.Equal(Vector3.zero, sniper.line.GetPosition(1));
    }

    [Fact]
    public void The_tower_spawns_an_arrow_that_flies_at_the_player()
    {
        Boot();
        var player = Player(0, 5);
        player.AddComponent<GroundedCharacterController>();
        var bullet = Prefab("Tower arrow");
        var arrow = bullet.AddComponent<AIArrow>();
        arrow.speed = 10;
        arrow.rig = bullet.AddComponent<Rigidbody>();
        var tower = Make<AI_EnemyFinderArchTower>();
        tower.transform.localScale = new Vector3(-2.5f, 1, 1);
        tower.bullet = bullet;
        // The tower spawns the arrow at (10, 5), to the right of the player at (0, 5). At speed
        // 10, a velocity x below -9 shows the arrow heads toward the player.
        tower.instPosition = Point(10, 5);
        Frames(1);

        tower.SendMessage("ShotProjectile");
        Frames(1);
        var shot = Object.FindObjectOfType<AIArrow>();
        // The spawned arrow is expected to hold its own transform as shoter.
        Assert.Same(shot.transform, shot.shoter);
        Assert.True(shot.rig.velocity.x < -9);
    }

    [Fact]
    public void The_dash_kills_an_enemy_it_touches_in_its_window_then_the_trail_fades()
    {
        Boot();
        Player(0, 0).AddComponent<GroundedCharacterController>();
        Ground();
        var hitbox = Body("Untagged", 0, 0, trigger: true);
        hitbox.AddComponent<Rigidbody>();
        var dash = hitbox.AddComponent<DetectEnemy>();
        dash.ghost = Make<GhostSprites>();
        dash.offset = 0.2f;
        var enemy = Body("Enemy", 3, 0).AddComponent<AI_Behaviour>();
        enemy.anim = enemy.gameObject.AddComponent<Animator>();
        var later = Body("Enemy", 6, 0).AddComponent<AI_Behaviour>();
        Frames(1);

        // enableCollision opens the damage window, turns on dash in the controller and shows a
        // 15-sprite trail.
        hitbox.SendMessage("enableCollision");
        Assert.True(dash.canDamage && dash.cont.dash);
        Assert.Equal(15, dash.ghost.TrailSize);
        hitbox.transform.position = new Vector3(3, 0, 0);
        // Moving the hitbox onto the enemy at x 3 kills it within three frames.
        Frames(3);
        Assert.True(enemy.dead);
        // After 0.2 s the window has closed while the trail is still 15. The trail empties only
        // after a further 0.2 s.
        Seconds(0.2f);
        Assert.False(dash.canDamage || dash.cont.dash);
        Assert.Equal(15, dash.ghost.TrailSize);
        Seconds(0.2f);
        Assert.Equal(0, dash.ghost.TrailSize);
        // An enemy touched after the window has closed survives.
        hitbox.transform.position = new Vector3(6, 0, 0);
        Frames(2);
        Assert.False(later.dead);
    }
}
