// Stand-in for UnityEngine.SceneManagement: scenes are the builders registered with Engine.RegisterScene.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public override bool Equals(object o) => o is Scene s && s.name == name;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    // Only single loads: the current scene's objects go, DontDestroyOnLoad ones stay.
    public static class SceneManager
    {
        public static event Action<Scene, Scene> activeSceneChanged;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(Engine.sceneOrder[sceneBuildIndex]);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Engine.Known(sceneName)) return null;
            var op = new AsyncOperation();
            Engine.loads.Add((op, sceneName, 0));
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(Engine.sceneOrder[sceneBuildIndex]);

        internal static void Raise(Scene old, Scene now)
        {
            activeSceneChanged?.Invoke(old, now);
            sceneLoaded?.Invoke(now, LoadSceneMode.Single);
        }
    }
}
