using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host: a fresh engine, preferences of its own, and the game's log at hand.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter log = new StringWriter();
    protected string loaded;

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.file = Path.GetTempFileName();
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
        Console.SetOut(log);
    }

    protected int Logged(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame(Time.fixedDeltaTime);
    }

    protected static void Seconds(float seconds) => Frames((int)Math.Round(seconds / Time.fixedDeltaTime));

    /// <summary>The boot object, as the first scene holds it; its Start loads the main menu.</summary>
    protected static GameController Boot()
    {
        var controller = new GameObject("Boot").AddComponent<GameController>();
        Frames(1);
        return controller;
    }

    /// <summary>Booted, then in level W1L{id} of a world of levels levels, with 3 lives, as a level click leaves it.</summary>
    protected static GameController InLevel(int id, int levels)
    {
        var controller = Boot();
        controller.currentWorld = 1;
        controller.currentLevelId = id;
        controller.currentWorldNumberOfLevels = levels;
        controller.lifes = 3;
        SceneManager.LoadScene("W1L" + id);
        Frames(1);
        return controller;
    }

    protected static T Make<T>(float x = 0, float y = 0) where T : Component
    {
        var g = new GameObject(typeof(T).Name);
        g.transform.position = new Vector3(x, y, 0);
        return g.AddComponent<T>();
    }

    protected static Transform Point(float x, float y)
    {
        var point = new GameObject("Point").transform;
        point.position = new Vector3(x, y, 0);
        return point;
    }

    protected static GameObject Body(string tag, float x, float y, float width = 1, float height = 1, bool trigger = false)
    {
        var box = Make<BoxCollider>(x, y);
        box.size = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        box.tag = tag;
        return box.gameObject;
    }

    /// <summary>A player the level switcher can respawn; add GroundedCharacterController for one that falls.</summary>
    protected static GameObject Player(float x, float y)
    {
        var player = Body("Player", x, y, 1, 2);
        player.AddComponent<Rigidbody>();
        player.AddComponent<ControlledCapsuleCollider>();
        return player;
    }

    protected static void Ground() => Body("Untagged", 0, -0.5f, 100, 1);

    protected static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        Resources.Register(name, prefab);
        return prefab;
    }

    protected static GameObject[] Hearts()
    {
        var pause = Make<PauseMenu>();
        pause.hearts = new[] { new GameObject("Heart"), new GameObject("Heart"), new GameObject("Heart") };
        return pause.hearts;
    }
}
