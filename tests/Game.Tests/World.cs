using System;
using System.IO;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.GameSelection;
using Assets.MeldeBex.MainMenu;
using Assets.MeldeBex.MainMenu.Shop;
using Assets.MeldeBex.Services;
using UnityEngine;

// The engine stand-in and the application state are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>What the engine would have set up before a script runs: a clean engine, a fresh data
    /// folder, a fresh application state and the client's statics as a freshly started app has them;
    /// and the tagged objects that scripts look up.</summary>
    static class World
    {
        public static string Fresh()
        {
            Headless.Reset();
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Headless.PersistentDataPath = dir;
            ApplicationHandler.ResetJalvariaApplication();
            CanvasManager.isCurrentPanelFullscreen = false;
            DisplayFullscreenDialogues.activeFullscreenDialogue = FullScreenPanels.Unknown;
            GameContainerActor.allowedToUseButtons = true;
            ExitShopButton.returnBackToGameSelection = false;
            BuyableItemScript.preselectedItem = null;
            PromotedItemScript.promotedItem = null;
            PersistencyService.nonStrictActionsSending = false;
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
