// Stand-in for the Unity engine: objects, components and the transform hierarchy.
// Plain: enough for the project's code to run as Unity runs it (see shared/DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        private string mName;
        internal bool destroyed;
        public string name
        {
            get => this is Component c && c.go is not null ? c.go.mName : mName;
            set { if (this is Component c && c.go is not null) c.go.mName = value; else mName = value; }
        }
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the name alone; Unity's version adds the type name in parentheses after it.
        /// </summary>
        public override string ToString() => name;
        public static T Instantiate<T>(T original) where T : Object => (T)Runtime.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Runtime.Clone(original, parent);
        public static Object Instantiate(Object original) => Runtime.Clone(original, null);
        public static void Destroy(Object obj) { if (obj) Runtime.destroys.Add((obj, Time.time)); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            // Marks the root of the object's hierarchy as kept, so a child keeps its whole tree;
            // Unity warns when given a non-root object instead.
            if (go) go.tr.Root.go.kept = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var r in Runtime.roots.ToArray())
                if (r.go.Find<T>(false, true, true).FirstOrDefault() is T found) return found;
            return null;
        }
        internal Object Copy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly RectTransform tr;
        internal bool self = true, prefab, kept;
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, so GetComponent<RectTransform> always finds
            // one; Unity's new GameObject(name) carries a plain Transform.
            tr = new RectTransform { go = this };
            comps.Add(tr);
            Runtime.roots.Add(tr);
        }
        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (tr.p is null ? !prefab : tr.p.go.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Runtime.Sync(this);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = AddRaw(type);
            if (activeInHierarchy) Runtime.Wake(c);
            return c;
        }
        internal Component AddRaw(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            return c;
        }
        internal Component Get(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        // Components of type T on this object and (down or up) its relatives, in tree order.
        internal T[] Find<T>(bool includeInactive, bool down, bool first = false)
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.go.activeInHierarchy || first && found.Count > 0) return;
                found.AddRange(t.go.comps.OfType<T>());
                if (down) foreach (var k in t.kids.ToArray()) Walk(k);
                else if (t.p is not null) Walk(t.p);
            }
            Walk(tr);
            return found.ToArray();
        }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Get(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Find<T>(includeInactive, true);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => Find<T>(includeInactive, false);
        public void SendMessage(string methodName) => Runtime.SendMessage(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Runtime.SendMessage(this, methodName, value, true);
        // By name, or by path ("A/B/C": A anywhere, "/A/B": A a root); active objects only.
        public static GameObject Find(string name)
        {
            var segs = name.TrimStart('/').Split('/');
            foreach (var r in Runtime.roots.ToArray())
                if (Runtime.FindPath(r, segs, name.StartsWith("/")) is Transform t) return t.go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        // What the Player's `screen` command prints for this component, or null.
        internal protected virtual string ScreenInfo() => null;
    }

    public class Behaviour : Component
    {
        internal bool on = true, live, started;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value && go.activeInHierarchy) Runtime.Wake(this);
                else if (!value) Runtime.Sleep(this, false);
            }
        }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!go.activeInHierarchy)
            {
                Engine.Log($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Runtime.routines.Add(co);
            Runtime.Step(co);
            return co;
        }
        public void StopCoroutine(Coroutine routine) => Runtime.Stop(c => c == routine);
        public void StopAllCoroutines() => Runtime.Stop(c => c.owner == this);
        public void Invoke(string methodName, float time) => Runtime.invokes.Add(new Runtime.Inv { mb = this, name = methodName, due = Time.time + time });
    }

    public class Transform : Component
    {
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal List<Transform> Siblings => p?.kids ?? Runtime.roots;
        internal Transform Root => p is null ? this : p.Root;
        internal void Attach(Transform np)
        {
            Siblings.Remove(this);
            p = np;
            if (np is not null) np.kids.Add(this);
            else if (!go.prefab) Runtime.roots.Add(this);
        }
        public Transform parent { get => p; set => SetParent(value); }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public Transform Find(string path)
        {
            var t = this;
            foreach (var s in path.Split('/'))
                if ((t = t.kids.FirstOrDefault(k => k.go.name == s)) is null) return null;
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, p)) return;
            // worldPositionStays is ignored: the local position is kept, so the world position
            // shifts with the new parent. Unity, with true, adjusts the local position to keep the
            // world one.
            Attach(parent);
            Runtime.Sync(go);
        }
        /// <summary>
        /// World position is the sum of local positions up the chain, ignoring scale and rotation,
        /// unlike Unity. For example, a child at local (1,0,0) under a parent at (10,0,0) scaled 2
        /// is at 11 here and at 12 in Unity.
        /// </summary>
        public Vector3 position { get => p is null ? lp : p.position + lp; set => lp = p is null ? value : value - p.position; }
        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 sd, pv = new Vector2(0.5f, 0.5f), amin = new Vector2(0.5f, 0.5f), amax = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Same x and y as localPosition here, whatever the anchors and pivot; Unity measures
        /// anchoredPosition from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => lp; set => lp = new Vector3(value.x, value.y, lp.z); }
        public Vector2 sizeDelta { get => sd; set => sd = value; }
        public Vector2 pivot { get => pv; set => pv = value; }
        public Vector2 anchorMin { get => amin; set => amin = value; }
        public Vector2 anchorMax { get => amax; set => amax = value; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done, eof;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float s; public WaitForSeconds(float seconds) => s = seconds; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch sClock = System.Diagnostics.Stopwatch.StartNew();
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup => (float)sClock.Elapsed.TotalSeconds;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static string persistentDataPath => Engine.PersistentDataPath;
    }


    /// <summary>
    /// What the Unity player does around the project's code: runs frames, loads scenes, delivers touches.
    /// Used by the Player (stubs/Player) and the tests; not part of Unity's API.
    /// </summary>
    public static class Engine
    {
        private static string sPersistent;
        private static readonly List<string> sLines = new List<string>();
        // Folder holding Scenes/ and Resources/ (the scene/prefab lists, data files).
        public static string DataPath { get; } = AppContext.BaseDirectory;
        // Application.persistentDataPath (made on first use): GameClientData in local app data unless set (the Player's --prefs).
        public static string PersistentDataPath
        {
            get
            {
                sPersistent ??= System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameClientData");
                System.IO.Directory.CreateDirectory(sPersistent);
                return sPersistent;
            }
            set => sPersistent = value;
        }
        // Where log lines go (default: Console.Out); every line is also kept in LogLines.
        public static System.IO.TextWriter Output { get; set; } = Console.Out;
        public static List<string> LogLines => sLines;
        public static void Log(string line)
        {
            lock (sLines)
            {
                sLines.Add(line);
                Output?.WriteLine(line);
            }
        }
        // Runs one frame of dt seconds: pending scene load, Start, Update, coroutines, invokes, end-of-frame, destroys.
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            SceneManagement.SceneManager.RunPending();
            var live = Runtime.live.ToArray();
            foreach (var b in live)
                if (b.live && !b.started)
                {
                    b.started = true;
                    if (Runtime.Send(b, "Start") is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
                }
            foreach (var b in live) if (b.live && b.started) Runtime.Send(b, "Update");
            Runtime.RunRoutines(false);
            Runtime.RunInvokes();
            Runtime.RunRoutines(true);
            Runtime.RunDestroys();
        }
        // A pointer click: every IPointerClickHandler on the object gets it.
        public static void Click(GameObject target)
        {
            if (!target || !target.activeInHierarchy) { Log($"click: {target?.name} is not active"); return; }
            // Only the target's own handlers run. In Unity the click goes to the nearest object,
            // up from the one hit, that has a click handler, so here the command must name that
            // object itself.
            foreach (var c in target.comps.ToArray())
                if (c is EventSystems.IPointerClickHandler h && (c is not Behaviour b || b.on) && !c.destroyed)
                    Runtime.Guard(() => h.OnPointerClick(new EventSystems.PointerEventData { pointerPress = target }));
        }
        // The loaded scene's name, then its active objects with what they show (texts, inputs, sprites, toggles);
        // the second and later of same-named siblings as "Name[1]", "Name[2]"…, as a path names them.
        public static string DescribeScreen()
        {
            var sb = new StringBuilder("scene: " + SceneManagement.SceneManager.GetActiveScene().name);
            void Walk(Transform t, string path)
            {
                if (!t.go.activeInHierarchy) return;
                var info = string.Join("  ", t.go.comps.Where(c => c is not Behaviour b || b.on).Select(c => c.ScreenInfo()).Where(s => s != null));
                if (info.Length > 0) sb.Append('\n').Append(path).Append("  ").Append(info);
                foreach (var k in t.kids.ToArray()) Walk(k, path + "/" + Label(k));
            }
            string Label(Transform t) => Runtime.Index(t) is int i && i > 0 ? t.go.name + "[" + i + "]" : t.go.name;
            foreach (var r in Runtime.roots.ToArray()) Walk(r, Label(r));
            return sb.ToString();
        }
    }
}
