// Does the engine's part and no more: the data folder, the server address, the root objects of the
// first scene that the start path looks up by tag, and the frame loop. Scenes are not written.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Assets.MeldeBex.Request;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        /// <summary>Options: --seconds N (default 10), --data FOLDER (default &lt;temp&gt;/game-example),
        /// --server ADDRESS (default GAME_SERVER_ADDRESS, else Config's default),
        /// --log LEVEL (the project's Logger level, default INFO).</summary>
        public static void Main(string[] args)
        {
            double seconds = 10;
            string data = Path.Combine(Path.GetTempPath(), "game-example");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--seconds": seconds = double.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--server": Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", args[i + 1]); break;
                    case "--log": Logger.level = Enum.Parse<LogLevels>(args[i + 1], true); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            Headless.PersistentDataPath = Path.GetFullPath(data);
            Console.WriteLine("data folder " + Application.persistentDataPath + ", server " + Assets.MeldeBex.Utils.Config.serverAddress);
            CreateRootObjects();

            Stopwatch clock = Stopwatch.StartNew();
            while (!Headless.QuitCalled && clock.Elapsed.TotalSeconds < seconds)
            {
                Headless.Frame();
                Thread.Sleep((int)(Headless.FrameSeconds * 1000));
            }
            Console.WriteLine("scenes loaded: " + string.Join(", ", Headless.LoadedScenes) + (Headless.QuitCalled ? "; Application.Quit called" : ""));
        }

        /// <summary>The objects of the first scene that the start path finds by tag.</summary>
        static void CreateRootObjects()
        {
            Tagged("MainCamera").AddComponent<Camera>();
            Tagged("ImmortalMonobehaviour").AddComponent<ImmortalMonoBehaviour>();
            GameObject canvas = Tagged("CanvasManager");
            canvas.AddComponent<CanvasManager>();
            canvas.AddComponent<SoundSystem>();
            GameObject scrolling = Tagged("ScrollingManager");
            scrolling.AddComponent<BoxCollider2D>();
            scrolling.AddComponent<ScrollingManager>();
        }

        static GameObject Tagged(string tag)
        {
            GameObject go = new GameObject(tag);
            go.tag = tag;
            return go;
        }
    }
}
