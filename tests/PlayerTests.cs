/*
 * Tests player ability modules on characters built with GroundedCharacterController, plus the jump
 * button fill and the rain demo. Each test places ground, triggers or layers, lets time pass with
 * Seconds or Frames, and checks positions or component state. Jump input goes through a CnControls
 * virtual button registered as "Jump", and keys go through the Input Hold and Release helpers.
 */
using CnControls;
using DigitalRuby.RainMaker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The ability modules, the jump button fill and the rain toggle.</summary>
public class PlayerTests : GameTest
{
    static GameObject Character(float x, float y)
    {
        var player = Player(x, y);
        player.AddComponent<GroundedCharacterController>();
        return player;
    }

    static VirtualButton JumpButton()
    {
        var jump = new VirtualButton("Jump");
        CnInputManager.RegisterVirtualButton(jump);
        return jump;
    }

    [Fact]
    public void A_hard_landing_rolls_forward_and_a_soft_one_does_not()
    {
        Boot();
        Ground();
        // The 2-high character rests at y 1 on ground whose top is y 0. A fall from 15 is expected
        // to end in a roll about one unit forward, while a fall from 3 leaves x unchanged.
        var hard = Character(0, 15);
        hard.AddComponent<LandingModule>();
        var soft = Character(10, 3);
        soft.AddComponent<LandingModule>();

        Seconds(2);

        Assert.InRange(hard.transform.position.x, 0.9f, 1.2f);
        Assert.Equal(1, hard.transform.position.y, 3);
        Assert.Equal(new Vector3(10, 1, 0), soft.transform.position);
    }

    [Fact]
    public void A_precision_spot_holds_the_character_shows_the_quick_time_ui_and_jump_launches_it()
    {
        Boot();
        var spot = Body("Untagged", 0, 0, 1, 0.2f, trigger: true);
        // The module's mask is built from this layer, which is how it finds the spot.
        spot.layer = LayerMask.NameToLayer("PrecisionSpot");
        var target = spot.AddComponent<PrecisionJumpSpot>();
        target.standPosition = Point(0, 0.1f);
        target.velocityRight = new Vector3(10, 10, 0);
        var player = Character(0, 3);
        var module = player.AddComponent<PrecisionJumpModule>();
        module.mask = 1 << spot.layer;
        module.ui = Prefab("Quick time UI");
        module.ui.AddComponent<JumpQuickTimeEvent>();
        var jump = JumpButton();

        Seconds(1);
        // The stand point's y of 0.1 plus half the 2-unit height gives the held y of 1.1.
        Assert.Equal(new Vector3(0, 1.1f, 0), player.transform.position);
        Assert.InRange(Object.FindObjectOfType<JumpQuickTimeEvent>().factor, -1, 1);
        Assert.Equal("PrecJumpIdle", module.GetSpriteState());

        // Pressing jump removes the quick-time UI and launches the character up and to the right,
        // in line with velocityRight.
        jump.Press();
        Seconds(0.3f);
        Assert.Null(Object.FindObjectOfType<JumpQuickTimeEvent>());
        Assert.True(player.transform.position.x > 0.5f && player.transform.position.y > 1.2f);
    }

    [Fact]
    public void The_zipline_takes_the_character_along_its_line_and_lets_go_past_its_end()
    {
        Boot();
        var line = Body("Untagged", 5, 5, 10, 0.2f, trigger: true);
        line.layer = LayerMask.NameToLayer("Zipline");
        var zipline = line.AddComponent<Zipline>();
        zipline.start = Point(0, 5);
        zipline.end = Point(10, 5);
        zipline.speedStep = 100;
        zipline.offset = new Vector3(0, -1, 0);
        // Starting 0.5 above the line, inside radius 1.2, the character is expected to be caught
        // by the line.
        var player = Character(1, 5.5f);
        var module = player.AddComponent<ZiplineModule>();
        module.mask = 1 << line.layer;
        module.radius = 1.2f;

        Seconds(1);
        Assert.Equal(4.1f, player.transform.position.y, 3);
        Assert.InRange(player.transform.position.x, 2.5f, 3.5f);
        // Past x 10 it lets go and, with no ground here, falls below 0.
        Seconds(5);
        Assert.True(player.transform.position.y < 0);
    }

    [Fact]
    public void The_rotating_module_holds_the_character_while_R_is_held()
    {
        Boot();
        var player = Character(0, 5);
        player.AddComponent<RotatingModule>();

        // Holding R keeps the character at y 5 against gravity; releasing R lets it fall.
        Input.Hold(KeyCode.R);
        Seconds(0.5f);
        Assert.Equal(5, player.transform.position.y);
        Input.Release(KeyCode.R);
        Seconds(0.2f);
        Assert.True(player.transform.position.y < 5);
    }

    [Fact]
    public void Holding_jump_fills_the_button_and_releasing_empties_it()
    {
        var fx = Make<ButtonJumpVisualFx>();
        fx.image = Make<Image>();
        fx.timeToComplete = 1;
        var jump = JumpButton();
        Frames(1);

        jump.Press();
        // With timeToComplete 1, holding for half a second is expected to fill about half.
        Seconds(0.5f);
        Assert.InRange(fx.image.fillAmount, 0.45f, 0.55f);
        jump.Release();
        Frames(1);
        Assert.Equal(0, fx.image.fillAmount);
    }

    [Fact]
    public void Space_toggles_rain_and_wind()
    {
        var demo = Make<DemoScriptStartRainOnSpaceBar>();
        demo.RainScript = Make<BaseRainScript>();
        demo.RainScript.EnableWind = true;
        // Start is expected to turn the wind off.
        Frames(1);
        Assert.False(demo.RainScript.EnableWind);

        // Space is held for two frames yet toggles only once, giving rain 1 with wind; a second
        // press turns both off.
        Input.Hold(KeyCode.Space);
        Frames(2);
        Input.Release(KeyCode.Space);
        Assert.Equal((1f, true), (demo.RainScript.RainIntensity, demo.RainScript.EnableWind));
        Input.Hold(KeyCode.Space);
        Frames(1);
        Input.Release(KeyCode.Space);
        Assert.Equal((0f, false), (demo.RainScript.RainIntensity, demo.RainScript.EnableWind));
    }
}
