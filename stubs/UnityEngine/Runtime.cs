// Stand-in for the Unity player loop's inner parts: messages, object lifetimes, coroutines, invokes, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal sealed class Inv { public MonoBehaviour mb; public string name; public float due; }
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Behaviour> live = new List<Behaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();
        internal const BindingFlags Own = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The named method with argc parameters, any access, most derived class first.
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (sMethods.TryGetValue((type, name, argc), out var found)) return found;
            for (var t = type; found == null && t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(Own))
                    if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition) { found = m; break; }
            return sMethods[(type, name, argc)] = found;
        }
        internal static object Send(Component c, string message)
        {
            var m = FindMethod(c.GetType(), message, 0);
            return m == null ? null : Call(c, m, null);
        }
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (Exception e) { LogException((e as TargetInvocationException)?.InnerException ?? e); return null; }
        }
        internal static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { LogException(e); }
        }
        internal static void LogException(Exception e) => Engine.Log($"{e.GetType().Name}: {e.Message}\n{e.StackTrace}");

        internal static void SendMessage(GameObject g, string name, object value, bool hasValue)
        {
            int n = 0;
            if (g.activeInHierarchy)
                foreach (var c in g.comps.ToArray())
                {
                    var m = FindMethod(c.GetType(), name, hasValue ? 1 : 0) ?? (hasValue ? FindMethod(c.GetType(), name, 0) : null);
                    if (m == null || c.destroyed) continue;
                    n++;
                    Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
                }
            if (n == 0) Engine.Log($"SendMessage {name} has no receiver!");
        }

        // Sends Awake/OnEnable or OnDisable over the subtree as its activeInHierarchy now stands.
        internal static void Sync(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
            {
                if (c.destroyed || !ReferenceEquals(c.go, g)) continue;
                if (g.activeInHierarchy) Wake(c); else Sleep(c, true);
            }
            foreach (var k in g.tr.kids.ToArray()) Sync(k.go);
        }
        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.on && !b.live && !c.destroyed && c.go.activeInHierarchy)
            {
                b.live = true;
                live.Add(b);
                Send(b, "OnEnable");
            }
        }
        internal static void Sleep(Component c, bool stopRoutines)
        {
            if (c is Behaviour b && b.live)
            {
                b.live = false;
                live.Remove(b);
                Send(b, "OnDisable");
            }
            if (stopRoutines && c is MonoBehaviour) Stop(r => r.owner == (object)c);
        }

        /// <summary>
        /// Acts at once, as Unity's DestroyImmediate does; Unity's Destroy waits until the end of
        /// the current frame.
        /// </summary>
        internal static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g) { KillTree(g); g.tr.Siblings.Remove(g.tr); }
            else if (o is Transform) Engine.Log("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c) { End(c); c.go.comps.Remove(c); }
            else o.destroyed = true;
        }
        private static void KillTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) End(c);
            foreach (var k in g.tr.kids.ToArray()) KillTree(k.go);
            g.destroyed = true;
        }
        private static void End(Component c)
        {
            Sleep(c, true);
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            invokes.RemoveAll(i => i.mb == (object)c);
        }

        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { LogException(ex); Stop(r => r == co); return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    Stop(r => r == co);
                    foreach (var waiting in routines.FindAll(r => r.wait == co)) Step(waiting);
                    return;
                }
                var y = e.Current;
                if (y is IEnumerator sub) { co.stack.Push(sub); continue; }
                co.wait = y is Coroutine || y is AsyncOperation ? y : null;
                co.eof = y is WaitForEndOfFrame;
                co.until = y is WaitForSeconds w ? Time.time + w.s : 0;
                co.frame = Time.frameCount + 1;
                return;
            }
        }
        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (var c in routines.FindAll(match)) c.done = true;
            routines.RemoveAll(match);
        }
        internal static void RunRoutines(bool endOfFrame)
        {
            foreach (var co in routines.ToArray())
                if (!co.done && co.eof == endOfFrame && (endOfFrame || Ready(co))) Step(co);
        }
        private static bool Ready(Coroutine co) => co.wait is Coroutine w ? w.done
            : co.wait is AsyncOperation a ? a.isDone
            : Time.frameCount >= co.frame && Time.time >= co.until;
        internal static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.due > Time.time || !invokes.Remove(i) || !i.mb) continue;
                var m = FindMethod(i.mb.GetType(), i.name, 0);
                if (m == null) Engine.Log($"Trying to Invoke method: {i.mb.GetType().Name}.{i.name} couldn't be called.");
                else Call(i.mb, m, null);
            }
        }
        internal static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
                if (d.due <= Time.time && destroys.Remove(d)) Kill(d.obj);
        }

        internal static Transform FindPath(Transform t, string[] segs, bool rooted)
        {
            if (!t.go.activeInHierarchy) return null;
            var x = Is(t, segs[0]) ? t : null;
            for (int i = 1; i < segs.Length && x is not null; i++)
                x = x.kids.Find(k => Is(k, segs[i]) && k.go.activeInHierarchy);
            if (x is not null || rooted) return x;
            foreach (var k in t.kids.ToArray())
                if (FindPath(k, segs, false) is Transform f) return f;
            return null;
        }

        // A path segment: a name, or "Name[n]", the n-th (from 0) of the active siblings so named.
        private static bool Is(Transform t, string seg)
        {
            // Unity's Find takes a name literally, so brackets are plain characters there; this
            // stub reads a trailing [n] as an index, so "Slot[1]" matches the second active
            // sibling named Slot.
            int open = seg.LastIndexOf('[');
            if (open <= 0 || !seg.EndsWith("]") || !int.TryParse(seg[(open + 1)..^1], out int n)) return t.go.name == seg;
            return t.go.name == seg[..open] && Index(t) == n;
        }

        // The place of an active object among its active siblings of the same name.
        internal static int Index(Transform t) => t.Siblings.FindAll(k => k.go.name == t.go.name && k.go.activeInHierarchy).IndexOf(t);

        // Instantiate: clones the hierarchy, copies fields, points references inside it at the clones.
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is not GameObject && original is not Component)
            {
                var o = original.Copy();
                o.name = original.name + "(Clone)";
                return o;
            }
            var src = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = Shell(src, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && c is not Transform) CopyFields(c, pair.Value, map);
            root.tr.Attach(parent);
            Sync(root);
            return (Object)map[original];
        }
        private static GameObject Shell(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { self = src.self };
            RectTransform s = src.tr, d = g.tr;
            (d.lp, d.ls, d.sd, d.pv, d.amin, d.amax) = (s.lp, s.ls, s.sd, s.pv, s.amin, s.amax);
            map[src] = g;
            map[s] = d;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var k = g.AddRaw(c.GetType());
                map[c] = k;
                if (c is Behaviour b) ((Behaviour)k).on = b.on;
            }
            foreach (var k in src.tr.kids) Shell(k.go, map).tr.Attach(g.tr);
            return g;
        }
        /// <summary>
        /// Copies every instance field, private ones without [SerializeField] too; Unity's
        /// Instantiate copies only serialized fields and leaves the rest as a fresh instance has
        /// them.
        /// </summary>
        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Own))
                    if (!Skip(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }
        // Kinds Unity does not copy (delegates, system classes but List<>, classes not [Serializable]): the clone keeps its own.
        private static bool Skip(Type t) => t.IsClass && t != typeof(string) && t != typeof(object) && !t.IsArray && !IsList(t)
            && !typeof(Object).IsAssignableFrom(t) && (typeof(Delegate).IsAssignableFrom(t) || t.Namespace?.StartsWith("System") == true
            || !t.IsDefined(typeof(SerializableAttribute), false));
        // A new instance, by its parameterless constructor (any access) when it has one.
        internal static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        private static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v is null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            var t = v.GetType();
            if (v is string || t.IsValueType || v is Object || Skip(t)) return v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (IsList(t))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(CopyValue(x, map));
                return l;
            }
            var o = New(t);
            // Recording the copy before filling it makes fields that share one plain object share
            // one copy, and lets cycles end; Unity's serializer, without [SerializeReference],
            // gives each such field its own copy.
            map[v] = o;
            CopyFields(v, o, map);
            return o;
        }
    }
}
