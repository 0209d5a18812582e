/*
 * Carries only the common action fields; its subclass type alone tells this action apart.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class CloseAppAction : AbstractAppAction
    {
    }
}
