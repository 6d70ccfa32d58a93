/*
 * Tests the ghost race reached from the main menu's multiplayer button. JoinRace hooks scene
 * loading so that BuildRaceScene lays out the race once MenuMultiplayer loads, then creates a
 * room. Cross places a runner on the finish trigger at x 10. The tests read the countdown, the end
 * UI, the saved Victories count and the recorder's run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The ghost race, from the main menu's multiplayer button.</summary>
public class MultiplayerTests : GameTest
{
    MultiplayerController race;
    GameObject player, ghost;

    /// <summary>Boots, goes to MenuMultiplayer, whose scene holds the race, and joins a room.</summary>
    void JoinRace()
    {
        Boot();
        // The handler stays subscribed, so every later scene load in the same test builds another
        // race layout.
        SceneManager.sceneLoaded += (scene, mode) => BuildRaceScene();
        var menu = Make<MainMenu>();
        menu.soundImage = Make<Image>();
        // race is set only after this load has run BuildRaceScene, so CreateRoom must wait for the
        // two frames.
        menu.goToMP();
        Frames(2);
        race.CreateRoom();
        Frames(1);
    }

    void BuildRaceScene()
    {
        Ground();
        player = Player(0, 1);
        player.AddComponent<GroundedCharacterController>();
        Make<InSceneLevelSwitcher>();
        ghost = Body("Ghost", 0, 5);
        ghost.AddComponent<Rigidbody>();
        Body("Untagged", 10, 1, 1, 2, trigger: true).AddComponent<EndLineTrigger>();
        race = Make<MultiplayerController>();
        race.countdown = Prefab("Countdown");
        race.countdown.AddComponent<CountdownController>().text = race.countdown.AddComponent<Text>();
        race.recorder = Prefab("Recorder");
        race.recorder.AddComponent<MultiplayerInfoRecorder>().endUI = Prefab("End of race");
        race.recorder.GetComponent<MultiplayerInfoRecorder>().endUI.AddComponent<EndMultiplayerUI>();
    }

    void Cross(GameObject runner)
    {
        runner.transform.position = new Vector3(10, 1, 0);
        Frames(2);
    }

    [Fact]
    public void The_race_counts_down_records_a_victory_and_replay_starts_a_new_race()
    {
        JoinRace();
        Assert.Equal("MenuMultiplayer", loaded);
        var countdown = Object.FindObjectOfType<CountdownController>();
        Seconds(1);
        // One second into the three-second countdown it reads "2.0"; once past 3 s it is
        // destroyed.
        Assert.Equal("2.0", countdown.text.text);
        Seconds(2.1f);
        Assert.False(countdown);

        Cross(player);
        var end = Object.FindObjectOfType<EndMultiplayerUI>();
        Frames(1);
        Assert.True(end.victory);
        Assert.Equal(1, PlayerPrefs.GetInt("Victories"));
        Assert.NotEmpty(Object.FindObjectOfType<MultiplayerInfoRecorder>().run);

        end.Replay();
        if (!Object.FindObjectOfType<CountdownController>()) end.Replay(); // the first replay may show an ad instead
        Frames(1);
        // Replay restores the 3 s countdown, returns the player to its spawn at (0, 1), removes
        // the end UI and clears the recorded run.
        Assert.Equal(3, race.TimeToStart, 1);
        Assert.Equal(new Vector3(0, 1, 0), player.transform.position);
        Assert.Null(Object.FindObjectOfType<EndMultiplayerUI>());
        Assert.Empty(Object.FindObjectOfType<MultiplayerInfoRecorder>().run);
    }

    [Fact]
    public void A_ghost_crossing_first_makes_it_a_defeat_and_go_menu_leaves()
    {
        JoinRace();
        Seconds(3.1f);

        // With the ghost at the line first, the player's later finish is a defeat and no victory
        // is saved.
        Cross(ghost);
        Cross(player);
        var end = Object.FindObjectOfType<EndMultiplayerUI>();
        Frames(1);
        Assert.False(end.victory);
        Assert.Equal(0, PlayerPrefs.GetInt("Victories"));

        // Clearing loaded first proves that GoMenu(0) itself loads MenuMultiplayer again.
        loaded = null;
        end.GoMenu(0);
        Frames(1);
        Assert.Equal("MenuMultiplayer", loaded);
    }
}
