// The host's part, as Unity would play it: it builds each scene that the game loads (the scenes
// themselves are not part of src/), then plays as a new user would, through the game's buttons.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Plays a new user's run: it registers the assets the game loads by path, boots, and goes
    /// through the menu, world 1, level 1, then level 2 through the Next button. It then goes back
    /// to the menu and exits, printing what the screens show on the way.
    /// </summary>
    static void Main()
    {
        // Scenes exist only as these builders, so each load fills the scene by its name; every
        // scene whose name starts with W1L gets the same layout.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== Scene loaded: " + scene.name);
            if (scene.name == "MainMenu") BuildMainMenu();
            else if (scene.name.StartsWith("W1L")) BuildLevel();
        };
        // Register marks a GameObject as an asset outside the scene, so this object and the end UI
        // in BuildLevel are reached through Resources by path and do not count as scene objects.
        var gameOver = new GameObject("GameOver");
        Resources.Register("GameOver", gameOver);
        var gameOverCanvas = gameOver.AddComponent<GameOverCanvas>();
        gameOverCanvas.rewButton = Child(gameOver, "Revive");
        Resources.Register("Music", new AudioClip { name = "Blank" });

        // The first scene holds the boot object.
        new GameObject("GameController").AddComponent<GameController>();
        // Gives the boot object a few frames to run before the menu is read.
        Frames(5);

        Console.WriteLine("Levels on the menu: " + string.Join(", ", LevelLabels()));
        Click("Play");
        Click("World 1");
        // Click takes the first button of that name in the scene, so these names must stay unique
        // among the buttons present at the time.
        Click("1");
        Frames(5);
        WalkToTheEnd();
        Console.WriteLine("Score shown: " + GameObject.FindObjectOfType<EndLevelUI>().score.text);
        // GetInt gives 0 when the key was never set.
        Console.WriteLine("Best saved for W1L1: " + PlayerPrefs.GetInt("W1L1"));
        Click("Next");
        Frames(5);
        WalkToTheEnd();
        Click("Menu");
        Frames(5);
        Console.WriteLine("Levels on the menu: " + string.Join(", ", LevelLabels()));
        Click("Exit");
        while (!Application.quitRequested) Frames(1);
    }

    /// <summary>
    /// Each frame advances the engine by one fixed step, so frame counts here are also physics
    /// steps.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Time.fixedDeltaTime);
    }

    /// <summary>
    /// First throws InvalidOperationException when no button has that name; the extra frame lets
    /// what the click starts run before the caller goes on.
    /// </summary>
    static void Click(string button)
    {
        Console.WriteLine("Click: " + button);
        GameObject.FindObjectsOfType<Button>().First(b => b.name == button).onClick.Invoke();
        Frames(1);
    }

    /// <summary>
    /// The end UI built in BuildLevel is an asset, so the loop waits for one in the scene. The
    /// player starts at x 0 and moves 0.1 per frame. The trigger is 1 wide and centred at x 5, so
    /// the player's 1-wide box first reaches it at about x 4, after about 40 frames. If no end UI
    /// ever appears, the loop never ends.
    /// </summary>
    static void WalkToTheEnd()
    {
        var player = GameObject.FindObjectOfType<GroundedCharacterController>().transform;
        while (GameObject.FindObjectOfType<EndLevelUI>() == null)
        {
            player.position += new Vector3(0.1f, 0, 0);
            Frames(1);
        }
    }

    /// <summary>
    /// Reads the Level components on scene objects and gives, for example, "level 1 best 0" when
    /// the two labels hold those texts.
    /// </summary>
    static string[] LevelLabels() =>
        Resources.FindObjectsOfTypeAll<Level>().Select(l => "level " + l.UiText.text + " best " + l.scoreText.text).ToArray();

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }

    static Text Label(GameObject parent, string name) => Child(parent, name).AddComponent<Text>();

    /// <summary>
    /// Only Main starts active; Play shows the worlds through the menu, and the World 1 button
    /// swaps the world list for its level panel.
    /// </summary>
    static void BuildMainMenu()
    {
        var canvas = new GameObject("Canvas");
        var menu = canvas.AddComponent<MainMenu>();
        menu.Main = Child(canvas, "Main");
        menu.About = Child(canvas, "About", false);
        menu.Worlds = Child(canvas, "Worlds", false);
        menu.text = Label(menu.Main, "Signed in");
        menu.soundImage = Child(menu.Main, "Sound").AddComponent<Image>();
        menu.soundOn = new Sprite { name = "SoundOn" };
        menu.soundOff = new Sprite { name = "SoundOff" };
        Child(menu.Main, "Play").AddComponent<Button>().onClick.AddListener(menu.ShowWorlds);
        Child(menu.Main, "Exit").AddComponent<Button>().onClick.AddListener(menu.Exit);

        var worldList = Child(menu.Worlds, "World list");
        canvas.AddComponent<ReturnToWorlds>().WorldSelection = worldList;
        var panel = Child(menu.Worlds, "World 1 levels", false);
        var world = panel.AddComponent<World>();
        world.WorldId = 1;
        // Matches the two level buttons made below.
        world.NumberOfLevels = 2;
        Child(worldList, "World 1").AddComponent<Button>().onClick.AddListener(() =>
        {
            worldList.SetActive(false);
            panel.SetActive(true);
        });
        foreach (string id in new[] { "1", "2" })
        {
            var button = Child(panel, id);
            button.AddComponent<Button>();
            var level = button.AddComponent<Level>();
            level.world = world;
            level.UiText = Label(button, "Number");
            level.scoreText = Label(button, "Best");
        }
    }

    /// <summary>
    /// The ground's top is at y 0 (centre -0.5, height 1), and it spans x -50 to 50. The player
    /// stands at y 1 with a body 2 tall. Its downward ray from the middle reaches 1 plus 0.05, so
    /// it finds the ground at once and the player starts grounded.
    /// </summary>
    static void BuildLevel()
    {
        var ground = new GameObject("Ground").AddComponent<BoxCollider>();
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(100, 1, 10);

        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        player.AddComponent<Rigidbody>();
        // Added before the controller, which looks it up in Awake.
        player.AddComponent<ControlledCapsuleCollider>();
        player.AddComponent<GroundedCharacterController>();
        // Takes the player's position at Start as the spawn point, so the player must already be
        // placed there.
        new GameObject("Level switcher").AddComponent<InSceneLevelSwitcher>();

        var pause = new GameObject("Pause menu").AddComponent<PauseMenu>();
        pause.hearts = new[] { Child(pause.gameObject, "Heart 1"), Child(pause.gameObject, "Heart 2"), Child(pause.gameObject, "Heart 3") };
        new GameObject("Music").AddComponent<AudioManager>();
        new GameObject("Ads").AddComponent<AdControl>();

        var endUi = new GameObject("End level UI");
        Resources.Register("EndLevelUI", endUi);
        var ui = endUi.AddComponent<EndLevelUI>();
        ui.score = Label(endUi, "Score");
        Child(endUi, "Next").AddComponent<Button>().onClick.AddListener(ui.PlayNext);
        Child(endUi, "Restart").AddComponent<Button>().onClick.AddListener(ui.Restart);
        Child(endUi, "Menu").AddComponent<Button>().onClick.AddListener(ui.GoToMenu);

        var end = new GameObject("End");
        end.transform.position = new Vector3(5, 1, 0);
        var trigger = end.AddComponent<BoxCollider>();
        trigger.size = new Vector3(1, 2, 1);
        // The ground ray skips triggers, so the player walks into the end instead of standing on
        // it.
        trigger.isTrigger = true;
        end.AddComponent<EndLevelText>().Ui = endUi;
    }
}
