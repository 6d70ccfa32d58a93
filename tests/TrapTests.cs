/*
 * Tests traps, moving and button-driven objects, the polygon mesh builder and the triangulator.
 * Most tests create a component with Make, set its public fields, advance time, then read
 * transforms, counts or flags. Walkers with a Rigidbody enter trigger volumes by being moved onto
 * them. The triangulator is checked by summing triangle areas rather than by comparing index
 * lists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Traps, moving platforms and the polygon mesh.</summary>
public class TrapTests : GameTest
{
    static GameObject Walker(float x)
    {
        var player = Body("Player", x, 0);
        player.AddComponent<Rigidbody>();
        return player;
    }

    [Fact]
    public void Entering_the_spike_trigger_pushes_the_spikes_out_one_by_one_then_pulls_them_back()
    {
        var wave = Make<SpikesController>();
        wave.delay = 0.1f;
        wave.returnCenterTime = 0.5f;
        var spikes = new Spikes[2];
        for (int i = 0; i < 2; i++)
        {
            // The two spikes are children of the controller at x 0 and 1, and each rises toward
            // height 2.
            spikes[i] = Make<Spikes>(i, 0);
            spikes[i].transform.SetParent(wave.transform);
            spikes[i].target = Point(i, 2);
            spikes[i].speed = 10;
            spikes[i].returnTime = 5;
            spikes[i].moveAgainTime = 1;
        }
        Body("Untagged", 10, 0, trigger: true).AddComponent<SpikeTrigger>().controller = wave;
        var player = Walker(20);
        Frames(1);

        // Entering the trigger at x 10 starts the wave, and with delay 0.1 the first spike leads
        // the second.
        player.transform.position = new Vector3(10, 0, 0);
        Seconds(0.1f);
        Assert.True(spikes[0].transform.position.y > spikes[1].transform.position.y);
        Seconds(0.3f);
        // By 0.4 s both spikes are fully out at y 2; by 1.2 s both are back at 0.
        Assert.Equal(new[] { 2f, 2f }, Array.ConvertAll(spikes, s => s.transform.position.y));
        Seconds(0.8f);
        Assert.Equal(new[] { 0f, 0f }, Array.ConvertAll(spikes, s => s.transform.position.y));
    }

    [Fact]
    public void The_swaying_axe_swings_to_its_stop_and_back()
    {
        var axe = Make<SwayingAxe>();
        var blade = new GameObject("Blade");
        axe.toBeRotated = new[] { blade };
        axe.rotations = new[]
        {
            new SwayingStructure { euler = new Vector3(0, 0, -45), timeToWait = 0.1f, Speed = 90 },
            new SwayingStructure { euler = new Vector3(0, 0, 45), timeToWait = 0.1f, Speed = 90 },
        };
        float top = 0;
        bool back = false;

        // One hundred twenty frames give the blade time to reach both stops.
        for (int i = 0; i < 120; i++)
        {
            Frames(1);
            float z = blade.transform.rotation.eulerAngles.z;
            // eulerAngles runs from 0 to 360, so values above 180 are mapped down and -45 reads as
            // -45 rather than 315.
            z = z > 180 ? z - 360 : z;
            top = Math.Max(top, z);
            // back becomes true only once the blade has reached 45 and then returned to -45.
            back |= top > 44.99f && Math.Abs(z + 45) < 0.01f;
        }

        Assert.Equal(45, top, 2);
        Assert.True(back);
    }

    [Fact]
    public void A_trap_turns_by_its_speed_each_step_and_a_positive_speed_flips_it()
    {
        var trap = Make<TrapControll>();
        trap.rotationInStart = true;
        var flipped = Make<TrapControll>();
        flipped.speed_rotation = 5;

        Frames(10);

        // The trap rotating from the start is expected at 310 after ten steps, meaning 50 degrees
        // turned negatively, 5 per step.
        Assert.Equal(310, trap.transform.rotation.eulerAngles.z, 2);
        // A positive speed flips the y scale to -1.
        Assert.Equal(-1, flipped.transform.localScale.y);
    }

    [Fact]
    public void Rotate_and_scale_buttons_step_through_their_lists_and_turn_back_at_the_end()
    {
        var rotate = Make<RotateByButton>();
        rotate.Rotations = new[] { new Vector3(0, 0, 90), new Vector3(0, 0, 180), new Vector3(0, 0, -90) };
        rotate.speed = 180;
        var rotateButton = rotate.gameObject.AddComponent<Button>();
        rotateButton.onClick.AddListener(rotate.StartRotate);
        var scale = Make<ScaleByButton>();
        scale.Scales = new[] { new Vector3(2, 2, 2), new Vector3(3, 3, 3) };
        scale.ReturnToFirstWhenFinished = true;
        scale.speed = 10;
        var scaleButton = scale.gameObject.AddComponent<Button>();
        scaleButton.onClick.AddListener(scale.StartScale);
        Frames(1);

        for (int press = 0; press < 3; press++)
        {
            rotateButton.onClick.Invoke();
            // At speed 180 each 90-degree step takes about 0.5 s, so 0.6 s per press lets each
            // step finish.
            Seconds(0.6f);
        }
        scaleButton.onClick.Invoke();
        Seconds(0.6f);
        Assert.Equal(new Vector3(2, 2, 2), scale.transform.localScale);
        scaleButton.onClick.Invoke();
        Seconds(0.6f);

        // Three presses end at 270, which is the last entry, -90. IndexTarget back at 1 with no
        // motion shows the list is walked back from its end.
        Assert.Equal(new Vector3(0, 0, 270), rotate.transform.rotation.eulerAngles);
        Assert.Equal((1, false), (rotate.IndexTarget, rotate.Moving));
        Assert.Equal(new Vector3(3, 3, 3), scale.transform.localScale);
        // With ReturnToFirstWhenFinished, the index wraps to 0 after the last scale.
        Assert.Equal(0, scale.IndexTarget);
    }

    [Fact]
    public void The_release_button_keeps_its_limit_and_delay_and_frees_the_slot_of_a_destroyed_copy()
    {
        var release = Make<ReleaseObjectWithButton>();
        release.ToBeInstantiated = Prefab("Box");
        release.PositionToBeInstantiated = release.transform;
        release.MaxOfInstances = 2;
        release.Delay = 1;
        Frames(1);

        release.Pressed();
        // With Delay 1, a second press straight away is refused.
        release.Pressed();
        Assert.Single(release.Instances);
        Seconds(1);
        release.Pressed();
        Seconds(1);
        // A third copy is refused at MaxOfInstances 2.
        release.Pressed();
        Assert.Equal(2, release.Instances.Count);
        Object.Destroy(release.Instances[0]);
        // Destroying one copy frees its slot. One frame lets the destruction happen before the
        // next press refills it, after which every listed copy is alive.
        Frames(1);
        release.Pressed();
        Assert.Equal(2, release.Instances.Count);
        Assert.All(release.Instances, copy => Assert.True(copy));
    }

    [Fact]
    public void A_progress_event_places_the_moving_platform_along_its_offset()
    {
        var platform = Make<MovingProgress>(1, 1);
        platform.offset = new Vector3(0, 4, 0);
        var progress = new ProgressEvent();
        progress.AddListener(platform.OnProgress);
        Frames(1);

        progress.Invoke(0.5f);

        // The position is the start (1, 1) plus half the offset (0, 4), which gives (1, 3).
        Assert.Equal(new Vector3(1, 3, 0), platform.transform.position);
    }

    [Fact]
    public void Walking_into_a_secret_hides_its_mesh()
    {
        var secret = Body("Untagged", 5, 0, trigger: true);
        var mesh = secret.AddComponent<MeshRenderer>();
        secret.AddComponent<SecretTrigger>();
        var player = Walker(0);
        Frames(1);

        player.transform.position = new Vector3(5, 0, 0);
        Frames(1);

        Assert.False(mesh.enabled);
    }

    [Fact]
    public void An_arrow_flies_past_what_it_touches_at_spawn_and_goes_on_its_first_hit_or_its_time()
    {
        // Thin walls stand at x 0 and 3. Arrow 0 spawns inside the first wall, while arrow 1 at y
        // 10 meets neither.
        Body("Untagged", 0, 0, 0.2f, 2);
        Body("Untagged", 3, 0, 0.2f, 2);
        var arrows = new Arrow[2];
        for (int i = 0; i < 2; i++)
        {
            arrows[i] = Make<Arrow>(0, i * 10);
            arrows[i].gameObject.AddComponent<Rigidbody>();
            arrows[i].gameObject.AddComponent<BoxCollider>().isTrigger = true;
            arrows[i].velocity = new Vector3(10, 0, 0);
            arrows[i].destructionTime = 1;
        }

        Seconds(0.2f);
        Assert.True(arrows[0]);
        // At speed 10, arrow 0 reaches the wall at x 3 after about 0.3 s and is gone by 0.4 s.
        // Arrow 1 lasts until its 1 s destructionTime.
        Seconds(0.2f);
        Assert.False(arrows[0]);
        Assert.True(arrows[1]);
        Seconds(0.7f);
        Assert.False(arrows[1]);
    }

    [Fact]
    public void The_polygon_tester_builds_its_mesh_renderer_and_trigger_collider()
    {
        var polygon = Make<PolygonTester>(1, 1);
        polygon.vert = new[] { Point(1, 1), Point(3, 1), Point(3, 3), Point(1, 3) };
        polygon.addCollider = true;
        polygon.colliderIsTrigger = true;

        Frames(1);

        // Four corners form two triangles, which is six indices.
        Assert.Equal(6, polygon.GetComponent<MeshFilter>().mesh.triangles.Length);
        Assert.NotNull(polygon.GetComponent<MeshRenderer>());
        var collider = polygon.GetComponent<MeshCollider>();
        Assert.True(collider.isTrigger);
        // The bounds' max of (3, 3, 0) matches the corner points' positions.
        Assert.Equal(new Vector3(3, 3, 0), collider.bounds.max);
    }

    [Fact]
    public void The_triangulator_covers_a_concave_polygon_exactly_and_gives_nothing_below_three_points()
    {
        // An L shape: a 2 by 2 square minus its 1 by 1 top-right corner, for an area of 3.
        var l = new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) };

        int[] triangles = new Triangulator(l).Triangulate();
        float area = 0;
        for (int i = 0; i < triangles.Length; i += 3)
        {
            Vector2 a = l[triangles[i]], b = l[triangles[i + 1]], c = l[triangles[i + 2]];
            // Each triangle's area is half the absolute cross product of two of its edges. Any
            // overlap or gap would make the sum differ from 3.
            area += Math.Abs((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2;
        }

        // Six vertices give four triangles, which is twelve indices.
        Assert.Equal(12, triangles.Length);
        Assert.Equal(3, area, 4);
        // Two points cannot form a triangle, so the result is empty.
        Assert.Empty(new Triangulator(new[] { Vector2.zero, new Vector2(1, 0) }).Triangulate());
    }
}
