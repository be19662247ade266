// Stand-in for Unity's scene and prefab assets: objects made from the scene/prefab lists under Engine.DataPath.
// Scenes/<Name>.json and Scenes/<Name>/*.json: arrays of root nodes (one scene). Resources/<path>.json: one node, a prefab (root named after the path's end).
// Node, all keys optional: {"name": "X", "active": true, "components": ["UILogo", "UnityEngine.UI.Image"],
//   "fields": {"field": value, "Type.field": value}, "children": [node, ...]}; a field goes to the first component having it.
// Values: a node (a child named after the field); an array, or {"repeat": N, ...node}, for an array/List<> (node elements
// are children "0", "1", … of a child named after the field); "@Root/Child" (an object of this scene/prefab, resolved once
// all is built); "prefab:Path"; numbers, bools, strings (enums by number or name; for a Sprite or other asset, a blank of
// that name); an object for a struct or [Serializable] class. Then each still-null serialized GameObject/Component field
// gets a blank child named after it (blanks filled likewise, to depth 8), and null arrays/lists empty ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Builds scenes and prefabs at run time by parsing the JSON lists through reflection, where
    /// Unity deserializes assets built into the player. Make creates each node's object, components
    /// and children, then Assign sets its fields; "@" and "prefab:" references wait in a Ctx until
    /// Resolve sets them, once every root of that scene or prefab exists. Prefabs are cached by
    /// path and taken out of the live roots. Unknown component types and fields are logged and
    /// skipped rather than failing the load.
    /// </summary>
    internal static class SceneLists
    {
        private sealed class Ctx
        {
            public readonly List<GameObject> roots = new List<GameObject>();
            public readonly List<(string path, Type type, Action<object> set)> refs = new List<(string, Type, Action<object>)>();
        }
        private sealed class Slot
        {
            public Type Type;
            public Action<object, object> Set;
        }
        private static readonly JsonDocumentOptions sOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
        private static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
        private static List<Type> sComponentTypes;

        internal static List<GameObject> Scene(string name)
        {
            var ctx = new Ctx();
            var file = Path.Combine(Engine.DataPath, "Scenes", name + ".json");
            var folder = Path.Combine(Engine.DataPath, "Scenes", name);
            var files = (File.Exists(file) ? new[] { file } : new string[0])
                .Concat(Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json").OrderBy(f => f, StringComparer.Ordinal) : new string[0]).ToList();
            // An unknown scene loads as empty, where Unity refuses to load a scene missing from
            // the build settings and logs an error.
            if (files.Count == 0) { Engine.Log($"scene {name} is not in the scene lists: loaded empty"); return ctx.roots; }
            foreach (var f in files)
                using (var doc = JsonDocument.Parse(File.ReadAllText(f), sOptions))
                    foreach (var n in doc.RootElement.EnumerateArray()) ctx.roots.Add(Make(n, "GameObject", null, null, ctx, 0));
            Resolve(ctx);
            return ctx.roots;
        }

        internal static GameObject Prefab(string path)
        {
            if (sPrefabs.TryGetValue(path, out var go)) return go;
            var file = Path.Combine(Engine.DataPath, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var ctx = new Ctx();
            using (var doc = JsonDocument.Parse(File.ReadAllText(file), sOptions))
                go = Make(doc.RootElement, path.Substring(path.LastIndexOf('/') + 1), null, null, ctx, 0);
            Runtime.roots.Remove(go.tr);
            go.prefab = true;
            ctx.roots.Add(go);
            sPrefabs[path] = go;
            Resolve(ctx);
            return go;
        }

        private static GameObject Make(JsonElement n, string name, Transform parent, Type need, Ctx ctx, int depth)
        {
            bool node = n.ValueKind == JsonValueKind.Object;
            var go = new GameObject(node && n.TryGetProperty("name", out var nm) ? nm.GetString() : name);
            if (parent is not null) go.tr.Attach(parent);
            if (node && n.TryGetProperty("active", out var act)) go.self = act.GetBoolean();
            if (node && n.TryGetProperty("components", out var cs))
                foreach (var c in cs.EnumerateArray())
                {
                    var t = FindType(c.GetString());
                    if (t == null) Engine.Log($"scene lists: no component type {c.GetString()}");
                    else go.AddRaw(t);
                }
            if (need != null && typeof(Component).IsAssignableFrom(need) && !need.IsAbstract && go.Get(need) is null) go.AddRaw(need);
            if (node && n.TryGetProperty("children", out var ch))
                foreach (var c in ch.EnumerateArray()) Make(c, "GameObject", go.tr, null, ctx, depth);
            var done = new HashSet<(object, string)>();
            if (node && n.TryGetProperty("fields", out var fs))
                foreach (var p in fs.EnumerateObject())
                {
                    int dot = p.Name.LastIndexOf('.');
                    string type = dot < 0 ? null : p.Name.Substring(0, dot), field = p.Name.Substring(dot + 1);
                    Component target = null;
                    Slot slot = null;
                    foreach (var c in go.comps)
                        if ((type == null || Named(c.GetType(), type)) && (slot = FindSlot(c.GetType(), field)) != null) { target = c; break; }
                    if (slot == null) { Engine.Log($"scene lists: {go.name} has no field {p.Name}"); continue; }
                    done.Add((target, field));
                    try { Assign(p.Value, slot.Type, field, go, ctx, depth, v => slot.Set(target, v)); }
                    catch (Exception e) { Engine.Log($"scene lists: {go.name} {p.Name}: {e.Message}"); }
                }
            if (depth < 8) FillBlanks(go, done, ctx, depth);
            return go;
        }

        private static void Assign(JsonElement v, Type t, string name, GameObject owner, Ctx ctx, int depth, Action<object> set)
        {
            var s = v.ValueKind == JsonValueKind.String ? v.GetString() : null;
            if (s != null && (s.StartsWith("@") || s.StartsWith("prefab:"))) { ctx.refs.Add((s, t, set)); return; }
            var elem = t.IsArray ? t.GetElementType() : Runtime.IsList(t) ? t.GetGenericArguments()[0] : null;
            bool repeat = v.ValueKind == JsonValueKind.Object && v.TryGetProperty("repeat", out _);
            if (elem != null && (v.ValueKind == JsonValueKind.Array || repeat))
            {
                var items = repeat ? Enumerable.Repeat(v, v.GetProperty("repeat").GetInt32()).ToList() : v.EnumerateArray().ToList();
                var list = t.IsArray ? Array.CreateInstance(elem, items.Count) : (IList)Activator.CreateInstance(t);
                if (!t.IsArray) foreach (var _ in items) list.Add(elem.IsValueType ? Activator.CreateInstance(elem) : null);
                var holder = items.Any(x => x.ValueKind == JsonValueKind.Object) && IsObj(elem) ? Make(default, name, owner.tr, null, ctx, 8) : owner;
                for (int i = 0; i < items.Count; i++)
                {
                    int k = i;
                    Assign(items[i], elem, i.ToString(), holder, ctx, depth, x => list[k] = x);
                }
                set(list);
            }
            else if (v.ValueKind == JsonValueKind.Object && IsObj(t))
            {
                var go = Make(v, name, owner.tr, t, ctx, depth);
                set(t == typeof(GameObject) ? go : go.Get(t));
            }
            else if (v.ValueKind == JsonValueKind.Object)
            {
                var o = Activator.CreateInstance(t, true);
                foreach (var p in v.EnumerateObject())
                {
                    var slot = FindSlot(t, p.Name) ?? throw new MissingFieldException(t.Name, p.Name);
                    Assign(p.Value, slot.Type, p.Name, owner, ctx, depth, x => slot.Set(o, x));
                }
                set(o);
            }
            else set(Plain(v, t));
        }

        private static object Plain(JsonElement v, Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (v.ValueKind == JsonValueKind.Null) return null;
            var raw = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : Enum.Parse(t, raw, true);
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Blank(t, raw);
            return Convert.ChangeType(raw, t, CultureInfo.InvariantCulture);
        }

        private static void Resolve(Ctx ctx)
        {
            foreach (var (path, type, set) in ctx.refs)
            {
                GameObject g;
                if (path.StartsWith("prefab:")) g = Prefab(path.Substring(7));
                else
                {
                    var segs = path.Substring(1).Split('/', 2);
                    var r = ctx.roots.Find(x => x.name == segs[0]);
                    g = r is null || segs.Length == 1 ? r : r.tr.Find(segs[1])?.go;
                }
                object v = g is null ? null : IsObj(type) && type != typeof(GameObject) ? g.Get(type) : g;
                if (v is null) { Engine.Log($"scene lists: no {type.Name} at {path}"); continue; }
                try { set(v); } catch (Exception e) { Engine.Log($"scene lists: {path}: {e.Message}"); }
            }
        }

        private static void FillBlanks(GameObject go, HashSet<(object, string)> done, Ctx ctx, int depth)
        {
            foreach (var c in go.comps.ToArray())
                for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(Runtime.Own))
                    {
                        var ft = f.FieldType;
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic && !f.IsDefined(typeof(SerializeField))
                            || done.Contains((c, f.Name)) || f.GetValue(c) != null) continue;
                        if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                        {
                            var b = Make(default, f.Name, go.tr, ft, ctx, depth + 1);
                            f.SetValue(c, ft == typeof(GameObject) ? b : b.Get(ft));
                        }
                        else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        else if (Runtime.IsList(ft)) f.SetValue(c, Activator.CreateInstance(ft));
                    }
        }

        private static bool IsObj(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t.IsInterface;
        private static bool Named(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
            return false;
        }
        private static Slot FindSlot(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                if (t.GetField(name, Runtime.Own) is FieldInfo f) return new Slot { Type = f.FieldType, Set = f.SetValue };
                if (t.GetProperty(name, Runtime.Own) is PropertyInfo p && p.CanWrite) return new Slot { Type = p.PropertyType, Set = (o, v) => p.SetValue(o, v) };
            }
            return null;
        }

        // A component type by full or simple name, from the engine's load context first, then the app domain.
        internal static Type FindType(string name)
        {
            if (sTypes.TryGetValue(name, out var t)) return t;
            for (int pass = 0; pass < 2 && t == null; pass++)
            {
                if (pass == 1 || sComponentTypes == null) sComponentTypes = ComponentTypes();
                t = sComponentTypes.Find(x => x.FullName == name) ?? sComponentTypes.Find(x => x.Name == name);
            }
            return sTypes[name] = t;
        }
        private static List<Type> ComponentTypes()
        {
            var engine = typeof(Component).Assembly;
            var list = new List<Type>();
            var context = AssemblyLoadContext.GetLoadContext(engine);
            foreach (var a in context.Assemblies.Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct().ToList())
                foreach (var r in a.GetReferencedAssemblies().Where(r => !r.Name.StartsWith("System") && !r.Name.StartsWith("Microsoft")))
                    try { context.LoadFromAssemblyName(r); } catch (Exception) { }
            foreach (var a in AssemblyLoadContext.GetLoadContext(engine).Assemblies.Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct())
                if (a == engine || a.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name))
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    list.AddRange(types.Where(x => x != null && typeof(Component).IsAssignableFrom(x)));
                }
            return list;
        }
    }
}
