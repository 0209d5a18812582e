using System;
using System.Globalization;
using System.IO;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Request;
using Server;
using UnityEngine;

namespace Game.Tests
{
    public class StartTests
    {
        // The root objects of the first scene that the start path finds by tag (as example/ builds them),
        // then frames until ScrollingManager.LoadData goes on to the GUI scene.
        private static void RunStart()
        {
            World.Tagged("MainCamera").AddComponent<Camera>();
            World.Tagged("ImmortalMonobehaviour").AddComponent<ImmortalMonoBehaviour>();
            GameObject canvas = World.Tagged("CanvasManager");
            canvas.AddComponent<CanvasManager>();
            canvas.AddComponent<SoundSystem>();
            GameObject scrolling = World.Tagged("ScrollingManager");
            scrolling.AddComponent<BoxCollider2D>();
            scrolling.AddComponent<ScrollingManager>();
            Assert.True(Headless.RunUntil(() => Headless.LoadedScenes.Contains("GUI_Master")));
            Assert.Empty(Headless.Errors);
        }

        [Fact]
        public void FirstRunRegistersTheDeviceAndALaterRunStartsWithTheStoredSession()
        {
            GameServer server = new GameServer(0).Start();
            try
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", server.BaseAddress);
                string data = World.Fresh();

                // A device whose culture writes decimals with a comma; the bridge's numbers have a dot.
                CultureInfo culture = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    RunStart();
                }
                finally
                {
                    CultureInfo.CurrentCulture = culture;
                }
                string session = ApplicationHandler.GetJalvariaApplication().sessionId;
                PlayerStore.PlayerData player = server.Store.Active(session);
                Assert.NotNull(player.device.uniqueId);
                Assert.Equal(1.5f, player.device.densityFactor);
                Assert.Equal(240, player.device.dpi);
                Assert.True(File.Exists(Path.Combine(data, ApplicationHandler.JALVARIA_APPLICATION_SAVELOCATION)));

                // The server changes the player; the next start (same data folder) must fetch it with the stored session.
                player.player.coins = 77;
                player.playerOn = PlayerStore.Now();
                Headless.Reset();
                Headless.PersistentDataPath = data;
                ApplicationHandler.ResetJalvariaApplication();

                RunStart();
                Assert.Equal(session, ApplicationHandler.GetJalvariaApplication().sessionId);
                Assert.Equal(77, ApplicationHandler.GetJalvariaApplication().player.coins);
                ApplicationHandler.ResetJalvariaApplication();
                ApplicationHandler.LoadJalvariaApplicationFromHardDisk();
                Assert.Equal(77, ApplicationHandler.GetJalvariaApplication().player.coins);
            }
            finally
            {
                server.Stop();
                Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", null);
            }
        }
    }
}
