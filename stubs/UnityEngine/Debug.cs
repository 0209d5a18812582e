// Part of the plain stand-in for the Unity engine (headless): log lines go to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message)
        {
            var line = Convert.ToString(message);
            lock (Headless.Errors) Headless.Errors.Add(line);
            Console.Error.WriteLine(line);
        }
    }
}
