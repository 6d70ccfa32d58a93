/*
 * Tests the menu and run flow: boot, the main menu panels, the sound toggle, starting and
 * finishing a level, losing lives, game over, ads and outside links. BuildMenu lays out a main
 * menu scene by hand, with one world panel (world 2, 5 levels) holding a single level button.
 * FinishLevel walks a player through an end trigger. Results are read from the GameController,
 * PlayerPrefs, the last loaded scene name and counts of log lines.
 */
using CnControls;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Boot, menus, sound, levels, lives, ads and links.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Set by BuildMenu, so each test can drive the menu and inspect the level button.
    /// </summary>
    MainMenu menu;
    GameObject worldList, worldPanel;
    Level level;

    /// <summary>The main menu scene: world 2 of 5 levels holds one level button, its panel closed.</summary>
    void BuildMenu(string levelName, int id = 0)
    {
        menu = Make<MainMenu>();
        menu.Main = new GameObject("Main");
        menu.About = new GameObject("About");
        menu.Worlds = new GameObject("Worlds");
        menu.About.SetActive(false);
        menu.Worlds.SetActive(false);
        menu.text = Make<Text>();
        menu.soundImage = Make<Image>();
        menu.soundOn = new Sprite();
        menu.soundOff = new Sprite();
        worldList = new GameObject("World list");
        worldList.transform.SetParent(menu.Worlds.transform);
        worldPanel = new GameObject("World 2");
        worldPanel.transform.SetParent(menu.Worlds.transform);
        // The world panel starts inactive, and tests switch it on by hand so the level button
        // shows its number.
        worldPanel.SetActive(false);
        var world = worldPanel.AddComponent<World>();
        world.WorldId = 2;
        world.NumberOfLevels = 5;
        // ReturnToWorlds on the menu object needs the world list so it can bring it back.
        menu.gameObject.AddComponent<ReturnToWorlds>().WorldSelection = worldList;
        var button = new GameObject(levelName);
        button.transform.SetParent(worldPanel.transform);
        button.AddComponent<Button>();
        level = button.AddComponent<Level>();
        level.id = id;
        level.world = world;
        level.UiText = Make<Text>();
        level.scoreText = Make<Text>();
        // One frame runs the Start methods, which fill in the score text.
        Frames(1);
    }

    [Fact]
    public void Boot_keeps_the_controller_registers_crouch_reads_sound_and_loads_the_main_menu()
    {
        // A Crouch button registered before boot must be replaced, which is why the assertion
        // below uses NotSame.
        var before = new VirtualButton("Crouch");
        CnInputManager.RegisterVirtualButton(before);
        // Sound saved as 0 must come out as controller.Sound being false.
        PlayerPrefs.SetInt("Sound", 0);

        var controller = Boot();

        Assert.True(controller);
        Assert.Same(controller, GameController.instance);
        Assert.NotSame(before, CnInputManager.GetVirtualButton("Crouch"));
        Assert.False(controller.Sound);
        Assert.Equal("MainMenu", loaded);
    }

    [Fact]
    public void Menu_shows_every_level_with_its_best_and_switches_the_panels()
    {
        Boot();
        // A best of 7 stored under W2L4 (world 2, level 4) is expected on the button as "7/20".
        PlayerPrefs.SetInt("W2L4", 7);
        BuildMenu("Level four", 4);
        Assert.Equal("7/20", level.scoreText.text);

        menu.ShowWorlds();
        Assert.True(menu.Worlds.activeSelf);
        Assert.False(menu.Main.activeSelf);
        // This simulates picking world 2: hide the list, show the panel, then give one frame for
        // the button to write "4".
        worldList.SetActive(false);
        worldPanel.SetActive(true);
        Frames(1);
        Assert.Equal("4", level.UiText.text);

        menu.ReturnToWorlds();
        Assert.False(worldPanel.activeSelf);
        Assert.True(worldList.activeSelf);
        Assert.True(menu.Worlds.activeSelf);
        menu.ShowAbout();
        Assert.True(menu.About.activeSelf);
        menu.ReturnToMain();
        Assert.True(menu.Main.activeSelf);
        Assert.False(menu.About.activeSelf || menu.Worlds.activeSelf);
        // Exit is checked through Application.quitRequested.
        menu.Exit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Sound_toggle_is_saved_and_switches_every_audio_source_and_the_sprite()
    {
        var controller = Boot();
        var clip = new AudioClip();
        // The AudioManager is expected to load the clip registered as "Music" and start playing
        // it.
        Resources.Register("Music", clip);
        var music = Make<AudioManager>();
        BuildMenu("1");
        var source = music.GetComponent<AudioSource>();
        Assert.True(controller.Sound);
        Assert.Same(clip, source.clip);
        Assert.True(source.isPlaying);
        Assert.Same(menu.soundOn, menu.soundImage.sprite);

        menu.SoundButton();
        Assert.False(source.enabled);
        Assert.Same(menu.soundOff, menu.soundImage.sprite);
        PlayerPrefs.file = PlayerPrefs.file; // read back from the file
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        // A manager created after muting must start disabled, reading the saved setting.
        var later = Make<AudioManager>();
        Frames(1);
        Assert.False(later.GetComponent<AudioSource>().enabled);

        // Pressing again re-enables both the earlier source and the later one.
        menu.SoundButton();
        Assert.True(source.enabled && later.GetComponent<AudioSource>().enabled);
        Assert.Same(menu.soundOn, menu.soundImage.sprite);
    }

    [Fact]
    public void A_level_click_sets_up_the_run_and_loads_its_scene_once()
    {
        var controller = Boot();
        // These are leftovers from an earlier run: no lives, score 9 and time stopped. A level
        // click must reset all of them.
        controller.lifes = 0;
        controller.CurrentScore = 9;
        Time.timeScale = 0;
        // The id stays 0 here, so the level number 3 expected below matches the button's name.
        BuildMenu("3");
        menu.ShowWorlds();
        worldPanel.SetActive(true);
        Frames(1);
        Assert.Equal("3", level.UiText.text);

        level.GetComponent<Button>().onClick.Invoke();
        Frames(1);

        // Expected: world 2 with 5 levels taken from the panel, level 3, score 0, 3 lives and time
        // scale 1.
        Assert.Equal((2, 5, 3, 0, 3, 1f), (controller.currentWorld, controller.currentWorldNumberOfLevels,
            controller.currentLevelId, controller.CurrentScore, controller.lifes, Time.timeScale));
        Assert.Equal("W2L3", loaded);
        // Exactly one click log shows the scene load was requested once.
        Assert.Equal(1, Logged("Button Clicked!"));
    }

    EndLevelUI FinishLevel()
    {
        var prefab = Prefab("End level UI");
        var ui = prefab.AddComponent<EndLevelUI>();
        ui.score = prefab.AddComponent<Text>();
        // The end trigger sits at x 5 and holds the UI prefab it spawns.
        Body("Untagged", 5, 0, trigger: true).AddComponent<EndLevelText>().Ui = prefab;
        var player = Body("Player", 0, 0);
        player.AddComponent<Rigidbody>();
        player.transform.position = new Vector3(5, 0, 0);
        Frames(2);
        // The player enters, leaves and enters again. Assert.Single below then proves the end UI
        // appears only once.
        player.transform.position = Vector3.zero;
        Frames(2);
        player.transform.position = new Vector3(5, 0, 0);
        Frames(2);
        return Assert.Single(Object.FindObjectsOfType<EndLevelUI>());
    }

    [Fact]
    public void Finishing_the_last_level_saves_the_best_shows_the_end_ui_once_and_next_goes_to_the_menu()
    {
        // Level 2 of 2 is the last one, so PlayNext is expected to go to the main menu.
        var controller = InLevel(2, 2);

        var ui = FinishLevel();

        // Finishing adds one point, and with no stored best it is saved under W1L2.
        Assert.Equal(1, controller.CurrentScore);
        Assert.Equal(1, PlayerPrefs.GetInt("W1L2"));
        Assert.Equal("1/20", ui.score.text);
        ui.PlayNext();
        Frames(1);
        Assert.Equal("MainMenu", loaded);
    }

    [Fact]
    public void A_lower_score_keeps_the_best_and_the_end_ui_plays_next_restarts_or_leaves()
    {
        var controller = InLevel(1, 2);
        PlayerPrefs.SetInt("W1L1", 5);
        var ui = FinishLevel();
        Assert.Equal(5, PlayerPrefs.GetInt("W1L1"));

        // PlayNext is expected to move on to W1L2 and refill lives from 1 to 3.
        controller.lifes = 1;
        ui.PlayNext();
        Frames(1);
        Assert.Equal(("W1L2", 2, 3), (loaded, controller.currentLevelId, controller.lifes));
        // Clearing loaded shows that Restart really loads a scene, rather than the old name simply
        // remaining.
        loaded = null;
        ui.Restart();
        Frames(1);
        Assert.Equal("W1L2", loaded);
        ui.GoToMenu();
        Frames(1);
        Assert.Equal("MainMenu", loaded);
    }

    [Fact]
    public void A_hit_costs_a_life_and_a_point_and_at_none_game_over_offers_a_revive()
    {
        var controller = InLevel(1, 1);
        controller.lifes = 2;
        controller.CurrentScore = 5;
        var gameOver = Prefab("GameOver");
        gameOver.AddComponent<GameOverCanvas>().rewButton = new GameObject("Revive");
        gameOver.GetComponent<GameOverCanvas>().rewButton.transform.SetParent(gameOver.transform);
        var hearts = Hearts();
        Make<AdControl>();
        Make<InSceneLevelSwitcher>();
        var player = Player(0, 0);
        // The shooter is at x -3 and the player is moved to x 2, so a reach of 10 covers it.
        var shooter = Make<SimpleShot>(-3, 0);
        Frames(1);

        player.transform.position = new Vector3(2, 0, 0);
        shooter.SendMessage("CheckHitbox", 10f);
        // After one hit: lives go from 2 to 1, score from 5 to 4, only the first heart shows, the
        // player is back at its start (0, 0), and there is no game over yet.
        Assert.Equal((1, 4), (controller.lifes, controller.CurrentScore));
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(hearts, h => h.activeSelf));
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Null(Object.FindObjectOfType<GameOverCanvas>());

        // The second hit leaves no lives. A frame later the GameOver prefab exists, with revive
        // offered because AdControl holds a rewarded ad.
        shooter.SendMessage("CheckHitbox", 10f);
        Frames(1);
        var canvas = Object.FindObjectOfType<GameOverCanvas>();
        Assert.True(canvas.rewButton.activeSelf);
        // Revive is expected to set lives to 2, show two hearts, keep a rewarded ad loaded and
        // remove the canvas within 1.1 s.
        canvas.Revive();
        Assert.Equal(2, controller.lifes);
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(hearts, h => h.activeSelf));
        Assert.True(Object.FindObjectOfType<AdControl>().isRewardedLoaded());
        Seconds(1.1f);
        Assert.Null(Object.FindObjectOfType<GameOverCanvas>());
    }

    [Fact]
    public void Game_over_without_a_loaded_reward_hides_revive_and_restart_or_menu_still_work()
    {
        var controller = InLevel(1, 1);
        // No AdControl exists here, so no rewarded ad is loaded and revive must stay hidden.
        var canvas = Make<GameOverCanvas>();
        canvas.rewButton = new GameObject("Revive");
        var confirm = Make<ConfirmResetLevel>();
        Frames(1);
        Assert.False(canvas.rewButton.activeSelf);

        confirm.Cancel();
        Assert.False(confirm.gameObject.activeSelf);
        controller.lifes = 0;
        loaded = null;
        // ConfirmResetLevel.Restart reloads W1L1 with 3 lives.
        confirm.Restart();
        Frames(1);
        Assert.Equal(("W1L1", 3), (loaded, controller.lifes));
        controller.lifes = 0;
        controller.CurrentScore = 4;
        loaded = null;
        // The game-over Restart also resets the score to 0.
        canvas.Restart();
        Frames(1);
        Assert.Equal(("W1L1", 3, 0), (loaded, controller.lifes, controller.CurrentScore));
        canvas.Menu();
        Frames(1);
        Assert.Equal("MainMenu", loaded);
    }

    [Fact]
    public void Ads_timer_loads_three_interstitials_again_after_a_failed_load_and_TryShowAd_shows_each_once_unless_paid()
    {
        var controller = Boot();
        var ads = Make<AdControl>();
        Frames(1);
        Assert.True(ads.isRewardedLoaded());
        // Thirty-three seconds give the ad timer time to load interstitials.
        Seconds(33);

        // A paid player sees no interstitial.
        controller.paid = true;
        ads.TryShowAd();
        Assert.Equal(0, Logged("Interstitial ad shown"));
        controller.paid = false;
        // Four tries show three ads, so each loaded interstitial is shown only once.
        for (int i = 0; i < 4; i++) ads.TryShowAd();
        Assert.Equal(3, Logged("Interstitial ad shown"));

        // Ten seconds offline make loads fail. The 40 s back online let the timer load again, so
        // one more ad shows.
        InterstitialAd.Offline = true;
        Seconds(10);
        InterstitialAd.Offline = false;
        Seconds(40);
        ads.TryShowAd();
        Assert.Equal(4, Logged("Interstitial ad shown"));
    }

    [Fact]
    public void Links_open_sign_in_shows_its_result_and_multiplayer_loads()
    {
        Boot();
        BuildMenu("1");

        menu.AWP1();
        menu.AWP2();
        menu.AWP3();
        menu.SwipeSouls();
        menu.Facebook();
        menu.NoAds();
        menu.SignIn();
        menu.Achievements();
        menu.goToMP();
        Frames(1);

        // The six link buttons each log one opened https URL, and SignIn writes its result,
        // "True", into the menu text.
        Assert.Equal(6, Logged("Open URL: https://"));
        Assert.Equal("True", menu.text.text);
        Assert.Equal(1, Logged("achievements shown"));
        Assert.Equal("MenuMultiplayer", loaded);
    }
}
