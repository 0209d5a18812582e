// Part of the plain stand-in for the Unity engine (headless): stands in for the Android device bridge (a Java
// object on the phone). getDeviceInformation answers data of this machine, getJalvaria2SessionId answers
// Headless.AndroidSessionId; every other call is recorded in Headless.AndroidCalls and answers nothing.
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        /// <summary>
        /// Only an AndroidJavaObject-typed field yields a value here, a new wrapper named after it;
        /// any other type reads as its default, unlike Unity, which reads the Java field.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(FieldType);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object answer;
            if (methodName == "getDeviceInformation") answer = DeviceInformation();
            else if (methodName == "getJalvaria2SessionId") answer = Headless.AndroidSessionId;
            else { Record(methodName, args); return default(ReturnType); }
            return answer is ReturnType r ? r : default(ReturnType);
        }

        static void Record(string methodName, object[] args)
        {
            Headless.AndroidCalls.Add(methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }

        // "key=value;..." with the keys the device bridge sends.
        static string DeviceInformation()
        {
            string machine = Environment.MachineName;
            string uniqueId = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(
                System.Text.Encoding.UTF8.GetBytes(machine + "/" + Environment.UserName))).Substring(0, 16).ToLowerInvariant();
            var pairs = new[]
            {
                ("brand", RuntimeInformation.OSDescription.Split(' ')[0]),
                ("manufacturer", RuntimeInformation.OSDescription.Split(' ')[0]),
                ("model", machine),
                ("kernel", Environment.OSVersion.Version.ToString()),
                ("system", RuntimeInformation.OSDescription),
                ("uniqueId", uniqueId),
                ("density", "1.5"),
                ("heightPixels", Screen.height.ToString()),
                ("widthPixels", Screen.width.ToString()),
                ("dpi", "240.0"),
                ("sessionId", Headless.AndroidSessionId),
            };
            return string.Join(";", pairs.Where(p => p.Item2 != null)
                .Select(p => p.Item1 + "=" + p.Item2.Replace(";", " ").Replace("=", " ")));
        }

        /// <summary>
        /// Dispose releases nothing in this stub, unlike Unity, which frees the underlying Java
        /// object reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
