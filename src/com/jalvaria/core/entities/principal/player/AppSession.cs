/*
 * Plain holder of one session identifier, with no entity base class.
 */
namespace com.jalvaria.core.entities.principal.player
{
    public class AppSession
    {
        public AppSession()
        {
        }

        public string sessionId { get; set; }
    }
}
