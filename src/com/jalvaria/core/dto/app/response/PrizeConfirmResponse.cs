/*
 * Response body with no fields of its own beyond the shared base.
 */
namespace com.jalvaria.core.dto.app.response
{
    public class PrizeConfirmResponse : AbstractAppResponseObject
    {
    }
}
