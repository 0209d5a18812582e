/*
 * Sends a single required Sex value beside the common action fields.
 */
using com.jalvaria.core.entities.principal.player;

namespace com.jalvaria.core.dto.app.action
{
    public class TutorialGenderAction : AbstractAppAction
    {
        public Sex gender { get; set; }
    }
}
