// Stand-in for Unity's Debug: log lines go through Engine.Log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.Log("Error: " + (message?.ToString() ?? "Null"));
    }
}
