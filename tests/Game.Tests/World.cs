using System;
using System.IO;
using Assets.MeldeBex.Application;
using UnityEngine;

// The engine stand-in and the application state are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>What the engine would have set up before a script runs: a clean engine, a fresh data
    /// folder and a fresh application state; and the tagged objects that scripts look up.</summary>
    static class World
    {
        public static string Fresh()
        {
            Headless.Reset();
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Headless.PersistentDataPath = dir;
            ApplicationHandler.ResetJalvariaApplication();
            return dir;
        }

        /// <summary>An active object named and tagged as given; the test adds the components it needs.</summary>
        public static GameObject Tagged(string tag)
        {
            var go = new GameObject(tag);
            go.tag = tag;
            return go;
        }
    }
}
