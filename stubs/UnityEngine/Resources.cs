// Stand-in for Unity's Resources: prefabs from the prefab lists, blank art, data files (src/Resources).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> sBlanks = new Dictionary<(Type, string), Object>();
        public static Object Load(string path) => SceneLists.Prefab(path);
        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return SceneLists.Prefab(path);
            if (typeof(Component).IsAssignableFrom(type)) { var go = SceneLists.Prefab(path); return go is null ? null : go.Get(type); }
            if (type != typeof(TextAsset)) return Blank(type, path);
            var file = Path.Combine(Engine.DataPath, "Resources", path + ".json");
            return !File.Exists(file) ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        // Blank assets named as Resources/<path>/clips.json lists them.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var file = Path.Combine(Engine.DataPath, "Resources", path, "clips.json");
            if (!File.Exists(file)) return new T[0];
            return JsonSerializer.Deserialize<string[]>(File.ReadAllText(file)).Select(n => (T)Blank(typeof(T), n)).ToArray();
        }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };

        // A blank asset of that type and name (the same one each time): it shows which art the code chose.
        internal static Object Blank(Type type, string name)
        {
            if (sBlanks.TryGetValue((type, name), out var o)) return o;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                throw new InvalidOperationException($"a {type.Name} needs a node or an @path, not \"{name}\"");
            o = (Object)Runtime.New(type);
            o.name = name;
            return sBlanks[(type, name)] = o;
        }
    }
}
