// Stand-in for Unity's scene management (scenes are made from the scene lists, src/Scenes/*.json).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string mName;
        public string name => mName ?? "";
    }

    public static class SceneManager
    {
        private static string sActive;
        private static readonly List<(string name, AsyncOperation op)> sPending = new List<(string, AsyncOperation)>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            sPending.Add((sceneName, op));
            return op;
        }
        /// <summary>
        /// Loads at once, where Unity's LoadScene finishes on the next frame; objects not marked
        /// kept are destroyed first.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var r in Runtime.roots.ToArray()) if (!r.go.kept) Runtime.Kill(r.go);
            sActive = sceneName;
            foreach (var g in SceneLists.Scene(sceneName)) Runtime.Sync(g);
            foreach (var h in sceneLoaded?.GetInvocationList() ?? Array.Empty<Delegate>())
                Runtime.Guard(() => ((Action<Scene, LoadSceneMode>)h)(GetActiveScene(), LoadSceneMode.Single));
        }
        public static Scene GetActiveScene() => new Scene { mName = sActive };
        // The loads asked for since the last frame happen at the start of this one.
        internal static void RunPending()
        {
            foreach (var (name, op) in sPending.ToArray())
            {
                sPending.RemoveAt(0);
                LoadScene(name);
                op.isDone = true;
            }
        }
    }
}
