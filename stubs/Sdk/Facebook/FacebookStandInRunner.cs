// Stands in for the Facebook SDK's hidden GameObject ("UnityFacebookSDKPlugin"), which receives the native
// side's answers: it holds the SDK's state and delivers each posted answer on its next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    internal class FacebookStandInRunner : MonoBehaviour
    {
        private static FacebookStandInRunner current;

        internal bool initCalled;
        internal bool initialized;
        internal AccessToken accessToken;

        private readonly List<Action> pending = new List<Action>();

        /// <summary>The SDK's object, or null before Init or once it was destroyed.</summary>
        internal static FacebookStandInRunner Current
        {
            get { return current != null ? current : null; }
        }

        internal static FacebookStandInRunner Create()
        {
            GameObject sdkObject = new GameObject();
            sdkObject.name = "UnityFacebookSDKPlugin";
            DontDestroyOnLoad(sdkObject);
            current = sdkObject.AddComponent<FacebookStandInRunner>();
            return current;
        }

        internal void Post(Action answer)
        {
            pending.Add(answer);
        }

        void Update()
        {
            Action[] answers = pending.ToArray();
            pending.Clear();
            foreach (Action answer in answers)
            {
                try
                {
                    answer();
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(e.ToString());
                }
            }
        }
    }
}
