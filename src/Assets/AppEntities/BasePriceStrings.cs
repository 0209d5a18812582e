/*
 * Holds dotted key strings, one per game boost plus a ticket, each under the base_price prefix.
 * Being const, their text is compiled into calling code, so editing a key needs every caller
 * rebuilt.
 */
namespace Assets.AppEntities
{
    class BasePriceStrings
    {
        public const string SLINGSHOTGAMESTRING = "base_price.sling_shot_game_boost";
        public const string ONEHANDEDBANDITGAMESTRING = "base_price.one_handed_bandit_game_boost";
        public const string SWAPGAMESTRING = "base_price.swap_game_boost";
        public const string RUBBERGAMESTRING = "base_price.rubber_game_boost";
        public const string FINDDIFFERENCESGAMESTRING = "base_price.find_differences_game_boost";
        public const string BLOCKGAMESTRING = "base_price.block_game_boost";
        public const string MATCHMAKINGMEMORYGAMESTRING = "base_price.match_making_memory_game_boost";

        public const string TICKETSTRING = "base_price.ticket";
    }
}
