// Stands in for the Facebook SDK's static entry point Facebook.Unity.FB. No sign-in service is reached:
// Init completes and answers arrive on the next frame (as the SDK's native answers do), the login signs in
// as StandInAccount (with none set the login is cancelled), and a "/me" graph request answers that
// account's fields. The SDK's state lives on its hidden GameObject, so Headless.Reset clears it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>The account the player signs in with; null means the player cancels the login.</summary>
        public static FacebookStandInAccount StandInAccount;

        public static bool IsInitialized
        {
            get
            {
                FacebookStandInRunner sdk = FacebookStandInRunner.Current;
                return sdk != null && sdk.initialized;
            }
        }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            FacebookStandInRunner sdk = FacebookStandInRunner.Current;
            if (sdk != null && sdk.initCalled)
            {
                UnityEngine.Debug.Log("FB.Init() has already been called. You only need to call this once and only once.");
                return;
            }
            if (sdk == null)
            {
                sdk = FacebookStandInRunner.Create();
            }
            sdk.initCalled = true;
            sdk.Post(() =>
            {
                sdk.initialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            FacebookStandInRunner sdk = Sdk();
            sdk.Post(() =>
            {
                FacebookStandInAccount account = StandInAccount;
                LoginResult result;
                if (account == null)
                {
                    // As the SDK answers a cancel: no token, but a raw result with the flag.
                    result = new LoginResult(new Dictionary<string, object> { ["cancelled"] = true }, null, null, true);
                }
                else
                {
                    sdk.accessToken = new AccessToken(account.TokenString, account.UserId);
                    Dictionary<string, object> answer = new Dictionary<string, object>();
                    answer["access_token"] = account.TokenString;
                    answer["user_id"] = account.UserId;
                    result = new LoginResult(answer, null, sdk.accessToken, false);
                }
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            FacebookStandInRunner sdk = Sdk();
            sdk.Post(() =>
            {
                GraphResult result = Answer(query, StandInAccount);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        private static FacebookStandInRunner Sdk()
        {
            FacebookStandInRunner sdk = FacebookStandInRunner.Current;
            if (sdk == null || !sdk.initialized)
            {
                throw new NullReferenceException("Facebook object is not yet loaded.  Did you call FB.Init()?");
            }
            return sdk;
        }

        /// <summary>
        /// Answers a graph query for the signed-in account: "/me" with the requested fields (id and name
        /// when none are asked) that the account has; anything else is a graph error.
        /// </summary>
        private static GraphResult Answer(string query, FacebookStandInAccount account)
        {
            if (AccessToken.CurrentAccessToken == null || account == null)
            {
                return new GraphResult(null, "An active access token must be used to query information about the current user.");
            }
            string[] parts = query.Split(new[] { '?' }, 2);
            if (parts[0].Trim('/') != "me")
            {
                return new GraphResult(null, "Unsupported get request.");
            }
            string fields = "id,name";
            if (parts.Length > 1)
            {
                foreach (string parameter in parts[1].Split('&'))
                {
                    if (parameter.StartsWith("fields=", StringComparison.Ordinal))
                    {
                        fields = Uri.UnescapeDataString(parameter.Substring("fields=".Length));
                    }
                }
            }
            Dictionary<string, object> answer = new Dictionary<string, object>();
            foreach (string field in fields.Split(','))
            {
                string value = account.Field(field.Trim());
                if (value != null)
                {
                    answer[field.Trim()] = value;
                }
            }
            return new GraphResult(answer, null);
        }
    }
}
