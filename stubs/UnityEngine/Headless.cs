// Part of the plain stand-in for the Unity engine: the headless driver (a name the engine does not have).
// It runs frames in the engine's order and holds what tests set and read.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Headless
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        internal static int frameCount;

        public static float FrameSeconds { get; set; } = 1f / 60f;
        public static List<string> LoadedScenes { get; } = new List<string>();
        public static bool QuitCalled { get; set; }
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static string PersistentDataPath { get; set; }
        public static string AndroidSessionId { get; set; }
        public static List<string> AndroidCalls { get; } = new List<string>();
        public static bool PointerOverGameObject { get; set; }
        /// <summary>Every Debug.LogError line, including exceptions thrown by messages and coroutines.</summary>
        public static List<string> Errors { get; } = new List<string>();

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }
        internal static GameObject[] SceneObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

        /// <summary>Destroys every object at once (no messages) and clears time, input, screen and all records.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            Scheduler.Clear();
            frameCount = 0;
            FrameSeconds = 1f / 60f;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.Reset();
            Resources.Reset();
            UnityEngine.EventSystems.EventSystem.current = null;
            LoadedScenes.Clear();
            QuitCalled = false;
            OpenedUrls.Clear();
            AndroidCalls.Clear();
            PointerOverGameObject = false;
            lock (Errors) Errors.Clear();
        }

        /// <summary>One frame: Start, Update, coroutines, end-of-frame coroutines, deferred Destroy.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance(FrameSeconds);
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || mb.started || !mb.enableCalled) continue;
                mb.started = true;
                Lifecycle.Send(mb, "Start");
            }
            // Frame sends only Start and Update. Unity also sends FixedUpdate and LateUpdate,
            // which scripts here never receive.
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enableCalled) Lifecycle.Send(mb, "Update");
            Scheduler.ResumeFrame(frameCount);
            Scheduler.ResumeEndOfFrame();
            ProcessDestroyQueue();
            Input.EndFrame();
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>Runs frames until done() holds, sleeping ~1 ms between frames so background work can finish.</summary>
        public static bool RunUntil(Func<bool> done, double timeoutSeconds = 10)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > timeoutSeconds) return done();
                Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Sends OnApplicationPause(paused) to the scripts of active objects.</summary>
        public static void Pause(bool paused)
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject != null && mb.gameObject.activeInHierarchy) Lifecycle.Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>Calls a message (e.g. OnMouseDown, OnMouseUp) on every script of the object that declares it.</summary>
        public static void Send(GameObject target, string message)
        {
            foreach (var mb in target.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.enabled && target.activeInHierarchy) Lifecycle.Send(mb, message);
        }

        public static void SetMouseButton(int button, bool down) { Input.SetButton(button, down); }

        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }

        public static void SetTouches(params Touch[] touches) { Input.touches = touches ?? new Touch[0]; }

        internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

        static void ProcessDestroyQueue()
        {
            for (int round = 0; destroyQueue.Count > 0 && round < 100; round++)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var obj in batch) DestroyNow(obj);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Collect(go, tree);
                var scripts = tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
                foreach (var mb in scripts) if (mb.enableCalled) { mb.enableCalled = false; Lifecycle.Send(mb, "OnDisable"); }
                foreach (var mb in scripts) if (mb.awoken) Lifecycle.Send(mb, "OnDestroy");
                foreach (var g in tree)
                {
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                }
                foreach (var mb in scripts) Scheduler.StopAll(mb);
                go.transform.Detach();
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enableCalled) { mb.enableCalled = false; Lifecycle.Send(mb, "OnDisable"); }
                    if (mb.awoken) Lifecycle.Send(mb, "OnDestroy");
                    Scheduler.StopAll(mb);
                }
                c.destroyed = true;
                c.owner?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (var child in go.transform.children) Collect(child.gameObject, tree);
        }

        // Application.LoadLevel: every root object not kept by DontDestroyOnLoad goes at the end of the frame.
        internal static void UnloadScene()
        {
            foreach (var go in SceneObjects())
                if (go.transform.parent == null && !go.keptOnLoad) QueueDestroy(go);
        }
    }
}
