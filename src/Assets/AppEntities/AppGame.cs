/*
 * Pairs a single-player play response with an optional quest type.
 */
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.quest;

namespace Assets.AppEntities
{
    class AppGame
    {
	    public PlaySpResponse playSpResponse;
        // nullable
        public QuestType? questType;
    }
}
