// Stand-in for the KetosGames scene-fade asset: its fade is drawing only, so loading a scene hands
// on to the engine's scene manager.
using UnityEngine.SceneManagement;

namespace KetosGames.SceneTransition
{
    public static class SceneLoader
    {
        public static void LoadScene(string sceneName) => SceneManager.LoadScene(sceneName);
    }
}
