// Stand-in for Unity's device access: a 1280x720 screen, no pointer input.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => false;
    }
}
