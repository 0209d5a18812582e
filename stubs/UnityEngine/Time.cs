// Part of the plain stand-in for the Unity engine (headless): frame time, advanced by Headless.Frame().
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float frameSeconds)
        {
            deltaTime = frameSeconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { deltaTime = 0f; time = 0f; timeScale = 1f; }
    }
}
