// Part of the plain stand-in for the Unity engine (headless): a phone-sized portrait screen whose values tests may set.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        internal static void Reset() { width = 720; height = 1280; orientation = ScreenOrientation.Portrait; }
    }
}
