// Stand-in for Unity's scene management (scenes are made from the scene lists, src/Scenes/*.json).
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => throw null;
        public float progress => throw null;
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name => throw null;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static AsyncOperation LoadSceneAsync(string sceneName) => throw null;
        public static void LoadScene(string sceneName) => throw null;
        public static Scene GetActiveScene() => throw null;
    }
}
