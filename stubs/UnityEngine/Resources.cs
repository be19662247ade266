// Stand-in for Unity's Resources: prefabs from the prefab lists, blank art, data files (src/Resources).
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => throw null;
        public static Object Load(string path, Type type) => throw null;
        public static T Load<T>(string path) where T : Object => throw null;
        public static T[] LoadAll<T>(string path) where T : Object => throw null;
        public static AsyncOperation UnloadUnusedAssets() => throw null;
    }
}
