/*
 * Empty common base of the app's response bodies, with only a parameterless constructor.
 */
namespace com.jalvaria.core.dto.app.response
{
    public class AbstractAppResponseObject
    {
        public AbstractAppResponseObject()
        {
        }
    }
}
