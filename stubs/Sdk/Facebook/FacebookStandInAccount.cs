// Stand-in data (no SDK counterpart): the Facebook account that FB's stand-in signs in as and whose profile
// the "/me" graph request answers. Set by the start or a test through FB.StandInAccount.
namespace Facebook.Unity
{
    public class FacebookStandInAccount
    {
        public string UserId;
        public string TokenString;
        public string Name;
        public string FirstName;
        public string LastName;
        public string Email;
        /// <summary>As Facebook sends it: "MM/dd/yyyy" or only "yyyy".</summary>
        public string Birthday;
        /// <summary>"male", "female" or another text.</summary>
        public string Gender;

        /// <summary>The value of a graph field of the user, null when the account has none.</summary>
        internal string Field(string field)
        {
            switch (field)
            {
                case "id": return UserId;
                case "name": return Name;
                case "first_name": return FirstName;
                case "last_name": return LastName;
                case "email": return Email;
                case "birthday": return Birthday;
                case "gender": return Gender;
                default: return null;
            }
        }
    }
}
