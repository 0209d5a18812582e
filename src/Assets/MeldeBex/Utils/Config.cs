using System;
using System.Collections.Generic;
using Assets.MeldeBex.Application;

namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// App constants and the settings of the server connection.
    /// </summary>
    public static class Config
    {
        // Version of the app: the code is sent as header VersionCode, the name inside every action.
        private const string versionCode = "1";
        public static readonly string versionName = "1.0";

        // Adjust event tokens
        public static readonly string androidAppRegisterEventToken = "register";
        public static readonly string androidAppGamePlayedEventToken = "gameplayed";

        // Headers the server reads: the session of the player, and whether a session that is open
        // on another device may be taken over (the player accepted to lose its progress there).
        private const string SESSION_ID_HEADER = "SESSION_ID";
        private const string LOSE_PROGRESS_HEADER = "LOSE_PROGRESS";

        /// <summary>
        /// Base address of the game server, from the setting GAME_SERVER_ADDRESS (default: this
        /// machine). Request paths are appended to it, so it always ends with '/'.
        /// </summary>
        public static string serverAddress
        {
            get
            {
                string address = Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS");
                if (string.IsNullOrEmpty(address))
                {
                    address = "http://127.0.0.1:8080/";
                }
                return address.EndsWith("/") ? address : address + "/";
            }
        }

        public static Dictionary<string, string> GetHeaders(bool loseProgress)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["VersionCode"] = versionCode;
            headers["Content-Type"] = "application/json";
            string sessionId = ApplicationHandler.GetJalvariaApplication().sessionId;
            if (sessionId != null)
            {
                headers[SESSION_ID_HEADER] = sessionId;
            }
            headers[LOSE_PROGRESS_HEADER] = loseProgress ? "true" : "false";
            return headers;
        }

        /// <summary>
        /// True when the player switched the tutorials off (stored with the application).
        /// </summary>
        public static bool HideTutorial()
        {
            return ApplicationHandler.GetJalvariaApplication().hideTutorial;
        }
    }
}
