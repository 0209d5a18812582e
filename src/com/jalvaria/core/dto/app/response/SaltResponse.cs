/*
 * Response carrying the salt the client hashes a password with.
 */
namespace com.jalvaria.core.dto.app.response
{
    public class SaltResponse : AbstractAppResponseObject
    {
        public string salt { get; set; }
    }
}
