/*
 * Starts a game of the given GameType; questType may be null when no quest is named.
 */
using com.jalvaria.core.entities.game;
using com.jalvaria.core.entities.quest;

namespace com.jalvaria.core.dto.app.action
{
    public class PlaySpAction : AbstractAppAction
    {
        public GameType gameType { get; set; }
        public QuestType? questType { get; set; }
    }
}
