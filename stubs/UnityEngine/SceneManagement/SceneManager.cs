// Stand-in for Unity's SceneManager: loading a scene unloads the objects of the current one (not
// the DontDestroyOnLoad ones) and raises sceneLoaded, so the game's boot can build the named scene.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset()
        {
            active = default(Scene);
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (GameObject root in Engine.RootObjects().Where(g => !g.dontDestroyOnLoad).ToList())
                    Object.DestroyImmediate(root);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, mode);
        }
    }
}
