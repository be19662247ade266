// Stand-in for the Unity engine: objects, components and the transform hierarchy.
// Plain: enough for the project's code to run as Unity runs it (see shared/DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public static bool operator ==(Object a, Object b) => throw null;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => throw null;
        public override bool Equals(object o) => throw null;
        public override int GetHashCode() => throw null;
        public override string ToString() => name;
        public static T Instantiate<T>(T original) where T : Object => throw null;
        public static T Instantiate<T>(T original, Transform parent) where T : Object => throw null;
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => throw null;
        public static Object Instantiate(Object original) => throw null;
        public static void Destroy(Object obj) => throw null;
        public static void Destroy(Object obj, float t) => throw null;
        public static void DestroyImmediate(Object obj) => throw null;
        public static void DontDestroyOnLoad(Object target) => throw null;
    }

    public sealed class GameObject : Object
    {
        public GameObject() => throw null;
        public GameObject(string name) => throw null;
        public GameObject(string name, params Type[] components) => throw null;
        public Transform transform => throw null;
        public GameObject gameObject => this;
        public bool activeSelf => throw null;
        public bool activeInHierarchy => throw null;
        public void SetActive(bool value) => throw null;
        public T AddComponent<T>() where T : Component => throw null;
        public Component AddComponent(Type type) => throw null;
        public T GetComponent<T>() => throw null;
        public Component GetComponent(Type type) => throw null;
        public T[] GetComponents<T>() => throw null;
        public T GetComponentInChildren<T>() => throw null;
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => throw null;
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => throw null;
        public void SendMessage(string methodName) => throw null;
        public void SendMessage(string methodName, object value) => throw null;
        public static GameObject Find(string name) => throw null;
    }

    public class Component : Object
    {
        public GameObject gameObject => throw null;
        public Transform transform => throw null;
        public T GetComponent<T>() => throw null;
        public Component GetComponent(Type type) => throw null;
        public T[] GetComponents<T>() => throw null;
        public T GetComponentInChildren<T>() => throw null;
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => throw null;
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => throw null;
        public void SendMessage(string methodName) => throw null;
        public void SendMessage(string methodName, object value) => throw null;
        // What the Player's `screen` command prints for this component, or null.
        internal protected virtual string ScreenInfo() => null;
    }

    public class Behaviour : Component
    {
        public bool enabled { get => throw null; set => throw null; }
        public bool isActiveAndEnabled => throw null;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => throw null;
        public void StopCoroutine(Coroutine routine) => throw null;
        public void StopCoroutine(IEnumerator routine) => throw null;
        public void StopAllCoroutines() => throw null;
        public void Invoke(string methodName, float time) => throw null;
        public void CancelInvoke() => throw null;
        public void CancelInvoke(string methodName) => throw null;
        public bool IsInvoking(string methodName) => throw null;
        public static void print(object message) => throw null;
    }

    public class Transform : Component, IEnumerable
    {
        public Transform parent { get => throw null; set => throw null; }
        public int childCount => throw null;
        public Transform GetChild(int index) => throw null;
        public Transform Find(string path) => throw null;
        public Transform FindChild(string path) => throw null;
        public void SetParent(Transform parent) => throw null;
        public void SetParent(Transform parent, bool worldPositionStays) => throw null;
        public void SetAsLastSibling() => throw null;
        public void SetAsFirstSibling() => throw null;
        public int GetSiblingIndex() => throw null;
        public Vector3 position { get => throw null; set => throw null; }
        public Vector3 localPosition { get => throw null; set => throw null; }
        public Vector3 localScale { get => throw null; set => throw null; }
        public Vector3 eulerAngles { get => throw null; set => throw null; }
        public Vector3 localEulerAngles { get => throw null; set => throw null; }
        public Quaternion rotation { get => throw null; set => throw null; }
        public Quaternion localRotation { get => throw null; set => throw null; }
        public IEnumerator GetEnumerator() => throw null;
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => throw null; set => throw null; }
        public Vector2 sizeDelta { get => throw null; set => throw null; }
        public Vector2 pivot { get => throw null; set => throw null; }
        public Vector2 anchorMin { get => throw null; set => throw null; }
        public Vector2 anchorMax { get => throw null; set => throw null; }
        public Rect rect => throw null;
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { public WaitForSeconds(float seconds) => throw null; }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float deltaTime => throw null;
        public static float time => throw null;
        public static float realtimeSinceStartup => throw null;
        public static int frameCount => throw null;
    }

    public static class Application
    {
        public static string persistentDataPath => throw null;
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.Android;
    }

    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8, WindowsPlayer = 2 }

    /// <summary>
    /// What the Unity player does around the project's code: runs frames, loads scenes, delivers touches.
    /// Used by the Player (stubs/Player) and the tests; not part of Unity's API.
    /// </summary>
    public static class Engine
    {
        // Folder holding Scenes/ and Resources/ (the scene/prefab lists, data files).
        public static string DataPath { get => throw null; set => throw null; }
        // Where log lines go (default: Console.Out); every line is also kept in LogLines.
        public static System.IO.TextWriter Output { get => throw null; set => throw null; }
        public static List<string> LogLines => throw null;
        public static void Log(string line) => throw null;
        // Runs one frame of dt seconds: pending scene load, Start, Update, coroutines, invokes, end-of-frame, destroys.
        public static void Frame(float dt) => throw null;
        // A pointer click: every IPointerClickHandler on the object gets it.
        public static void Click(GameObject target) => throw null;
        // The loaded scene's name, then its active objects with what they show (texts, inputs, sprites, toggles).
        public static string DescribeScreen() => throw null;
        // Makes a root object from the scene/prefab lists' node type names: used to create Boot as the first scene would.
        public static GameObject CreateRoot(string name, params Type[] components) => throw null;
    }
}
