// Plain stand-in for the Unity engine (namespace UnityEngine): renderers, animator, audio, assets,
// saved preferences, keyboard input and the application. Nothing is drawn or heard: each keeps the
// state that the game sets, so it can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Mesh : Object
    {
        int[] _triangles = new int[0];
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Bounds bounds;

        public int[] triangles
        {
            get => _triangles;
            set
            {
                // Bad indices or a count not divisible by 3 throw here; Unity instead logs an
                // error rather than throwing.
                if (value.Length % 3 != 0 || value.Any(i => i < 0 || i >= vertices.Length))
                    throw new ArgumentException("Mesh.triangles: an index is out of the vertex range, or the count is not a multiple of 3");
                _triangles = value;
            }
        }

        public void RecalculateNormals()
        {
            normals = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < _triangles.Length; i += 3)
            {
                int a = _triangles[i], b = _triangles[i + 1], c = _triangles[i + 2];
                Vector3 n = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                normals[a] += n; normals[b] += n; normals[c] += n;
            }
            for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
        }

        public void RecalculateBounds()
        {
            bounds = vertices.Length == 0 ? default : new Bounds { min = vertices.Aggregate(Min), max = vertices.Aggregate(Max) };
        }

        static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z));
        static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z));
    }

    public class MeshFilter : Component { public Mesh mesh; }

    /// <summary>
    /// A plain field here; in Unity, reading material gives the renderer its own copy of the
    /// material.
    /// </summary>
    public class Renderer : Behaviour { public Material material; }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Color color = Color.white; }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    /// <summary>Keeps its parameters; a trigger reads back as true through GetBool, as in Unity.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// Once played, a clip counts as playing for good here; in Unity, isPlaying turns false
        /// when a clip that does not loop ends.
        /// </summary>
        public bool isPlaying => playing && enabled && clip != null;
        public void Play() => playing = true;
    }

    public static class Resources
    {
        internal static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();

        /// <summary>For the host: makes the object an asset under path. An asset GameObject is a prefab, outside the scene.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject g) g.asset = true;
            assets.Add((path, asset));
        }

        public static T Load<T>(string path) where T : Object => LoadAll<T>(path).FirstOrDefault();
        public static T[] LoadAll<T>(string path) where T : Object => assets.Where(a => a.path == path).Select(a => a.asset).OfType<T>().ToArray();
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.SceneObjects().SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    /// <summary>Integers kept in a plain "key=value" file, so they outlast the program.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string _file = "PlayerPrefs.txt";

        public static string file { get => _file; set { _file = value; values = null; } }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        /// <summary>
        /// Values reach the file only through Save; Unity also writes them when the application
        /// quits, which this stub does not.
        /// </summary>
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }

    public enum KeyCode { None, Space, R }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

        /// <summary>For the host: the key goes down in the coming frame and stays held until Release.</summary>
        public static void Hold(KeyCode key) => held[key] = Time.frameCount;
        public static void Release(KeyCode key) => held.Remove(key);

        public static bool GetKey(KeyCode key) => held.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => held.TryGetValue(key, out int frame) && frame == Time.frameCount;
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends its loop on it.</summary>
        public static bool quitRequested;
        /// <summary>
        /// Only prints the link here; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        /// <summary>
        /// Only sets the flag here; Unity closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Social
    {
        /// <summary>With no platform activated, nobody can sign in.</summary>
        internal class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ShowAchievementsUI() => Debug.Log("No social platform: no achievements to show");
        }

        public static ISocialPlatform Active { get; set; } = new NoPlatform();
        public static ILocalUser localUser => Active.localUser;
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { void Authenticate(Action<bool> callback); }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
    }
}
