// Part of the plain stand-in for the Unity engine (headless): input state that tests set through Headless.
// Button and key edges (Down/Up) last until the end of the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        /// <summary>
        /// Only position exists here. Unity's Touch also carries fingerId, phase, deltaPosition,
        /// tapCount and more.
        /// </summary>
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<int> buttonsHeld = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        /// <summary>
        /// Settable so tests can place the pointer. In Unity it is read-only and follows the
        /// device.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.Portrait;
        public static Vector3 acceleration { get; set; } = new Vector3(0f, -1f, 0f);
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void SetButton(int button, bool down) { Set(buttonsHeld, buttonsDown, buttonsUp, button, down); }
        internal static void SetKey(KeyCode key, bool down) { Set(keysHeld, keysDown, keysUp, key, down); }

        static void Set<T>(HashSet<T> held, HashSet<T> downEdges, HashSet<T> upEdges, T id, bool down)
        {
            if (held.Contains(id) == down) return;
            if (down) { held.Add(id); downEdges.Add(id); }
            else { held.Remove(id); upEdges.Add(id); }
        }

        internal static void EndFrame()
        {
            buttonsDown.Clear(); buttonsUp.Clear(); keysDown.Clear(); keysUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            buttonsHeld.Clear(); keysHeld.Clear();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
            deviceOrientation = DeviceOrientation.Portrait;
            acceleration = new Vector3(0f, -1f, 0f);
            simulateMouseWithTouches = true;
        }
    }
}
