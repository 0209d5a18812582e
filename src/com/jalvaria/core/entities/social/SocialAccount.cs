/*
 * Abstract base for linked social accounts, storing the external uid, email address and access
 * token as strings.
 */
namespace com.jalvaria.core.entities.social
{

    public abstract class SocialAccount : AbstractEntity
    {
        public string uid { get; set; }
        public string emailAddress { get; set; }
        public string accessToken { get; set; }
    }
}
