/*
 * The Facebook kind of SocialAccount; it adds no members of its own.
 */
namespace com.jalvaria.core.entities.social
{
    public class FacebookAccount : SocialAccount
    {

    }
}
