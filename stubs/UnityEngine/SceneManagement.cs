// Stand-in for UnityEngine.SceneManagement: scenes are the builders registered with Engine.RegisterScene.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Only single loads: the current scene's objects go, DontDestroyOnLoad ones stay.
    public static class SceneManager
    {
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.LoadScene(sceneName);

        internal static void Raise(Scene old, Scene now) => activeSceneChanged?.Invoke(old, now);
    }
}
