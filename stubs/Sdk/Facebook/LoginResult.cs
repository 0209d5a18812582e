// Stands in for the Facebook SDK's LoginResult: a login answer; a cancelled one carries only its flag.
using System.Collections.Generic;

namespace Facebook.Unity
{
    internal class LoginResult : ResultBase, ILoginResult
    {
        internal LoginResult(IDictionary<string, object> resultDictionary, string error, AccessToken accessToken, bool cancelled)
            : base(resultDictionary, error, cancelled)
        {
            AccessToken = accessToken;
        }

        public AccessToken AccessToken { get; private set; }
    }
}
