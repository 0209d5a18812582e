// Plain stand-in for the game's server: starts it from the command line.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        /// <summary>Port: first argument, else GAME_SERVER_PORT, else 8080 (0 = a free port).</summary>
        public static void Main(string[] args)
        {
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            int port = string.IsNullOrEmpty(setting) ? 8080 : int.Parse(setting);
            GameServer server = new GameServer(port).Start();
            Console.WriteLine("Game server stand-in on " + server.BaseAddress + " - point the client at it with GAME_SERVER_ADDRESS=" + server.BaseAddress);
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Stop();
        }
    }
}
