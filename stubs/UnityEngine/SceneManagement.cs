// Plain stand-in for the Unity engine's scene manager (namespace UnityEngine.SceneManagement): a
// scene is only a name; on sceneLoaded the host builds what it holds.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene { public string name; }

    public static class SceneManager
    {
        static string active = "", pending;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void Reset() { active = ""; pending = null; sceneLoaded = null; }

        internal static void FinishLoad()
        {
            if (pending == null) return;
            foreach (var g in Engine.SceneObjects())
                if (g && g.transform.parent is null && !g.keep) Engine.DestroyNow(g);
            active = pending;
            pending = null;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
