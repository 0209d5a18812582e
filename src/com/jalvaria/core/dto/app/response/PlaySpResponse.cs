/*
 * Response to a play call, holding the created game and its GameResult.
 */
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.match;

namespace com.jalvaria.core.dto.app.response
{
    public class PlaySpResponse : AbstractAppResponseObject
    {
        public Game game { get; set; }
        public GameResult gameResult { get; set; }
    }
}
