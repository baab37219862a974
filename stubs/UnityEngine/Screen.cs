// Stand-in for UnityEngine's Screen and Resolution: a 1024x768 window whose size SetResolution changes.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static Resolution currentResolution => new Resolution { width = 1024, height = 768 };
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Takes effect at once, unlike Unity, which switches when the frame ends.
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
        internal static void Reset() { width = 1024; height = 768; fullScreen = false; }
    }

    public struct Resolution
    {
        public int width, height;
    }
}
