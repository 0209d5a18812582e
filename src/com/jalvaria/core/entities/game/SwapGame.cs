/*
 * Game type with no data beyond the shared media and banner.
 */
namespace com.jalvaria.core.entities.game
{
    public class SwapGame : Game
    {
    }
}
