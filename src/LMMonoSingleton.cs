using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. GetInstance finds the instance or creates it on a kept object under Boot's
/// (the first scene's object, which carries the AudioSources SoundManager takes).
/// </summary>
public class LMMonoSingleton<T> : MonoBehaviour where T : LMMonoSingleton<T>
{
    private static T s_instance;

    public static T GetInstance()
    {
        if (GetInstanceWithoutCreate() == null)
        {
            GameObject go = new GameObject(typeof(T).Name);
            Boot boot = FindObjectOfType<Boot>();
            if (boot != null)
            {
                go.transform.SetParent(boot.transform);
            }
            else
            {
                DontDestroyOnLoad(go);
            }
            s_instance = go.AddComponent<T>();
        }
        return s_instance;
    }

    public static T GetInstanceWithoutCreate()
    {
        if (s_instance == null)
        {
            s_instance = FindObjectOfType<T>();
        }
        return s_instance;
    }
}
