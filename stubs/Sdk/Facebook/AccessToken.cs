// Stands in for the Facebook SDK's AccessToken: the token of the signed-in account, set by a successful login.
namespace Facebook.Unity
{
    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken
        {
            get
            {
                FacebookStandInRunner sdk = FacebookStandInRunner.Current;
                return sdk != null ? sdk.accessToken : null;
            }
        }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }
}
