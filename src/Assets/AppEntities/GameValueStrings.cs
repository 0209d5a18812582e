/*
 * Collects the dotted keys for per-game tuning values under a game_variables prefix. Each key runs
 * prefix, game segment, then general for values shared by every level or level1 for that level's
 * settings, then the value name. The constants are const, so their text is compiled into any code
 * that uses them, and renaming a key needs every caller rebuilt. The groups follow the same game
 * order as the field groups in GameValues.
 */
namespace Assets.AppEntities
{
    class GameValueStrings
    {
        /// <summary>
        /// Block game keys: two general scoring values, then the level1 penalty, duration and three
        /// star thresholds. The CATEGORY1 to CATEGORY3 constants point at first_star, second_star
        /// and third_star, so category number equals star number.
        /// </summary>
        public const string BLOCKGAMEGENERALTOTALPOINTSSTRING = "game_variables.block_game.general.total_points";
        public const string BLOCKGAMEGENERALCORRECTANSWERBONUSSTRING = "game_variables.block_game.general.correct_answer_bonus";
        public const string BLOCKGAMELEVEL1WRONGBLOCKPENALTYSTRING = "game_variables.block_game.level1.wrong_block_penalty";
        public const string BLOCKGAMELEVEL1DURATIONSTRING = "game_variables.block_game.level1.duration";
        public const string BLOCKGAMELEVEL1CATEGORY1STRING = "game_variables.block_game.level1.first_star";
        public const string BLOCKGAMELEVEL1CATEGORY2STRING = "game_variables.block_game.level1.second_star";
        public const string BLOCKGAMELEVEL1CATEGORY3STRING = "game_variables.block_game.level1.third_star";

        /// <summary>
        /// Find-differences constants keep the FINDDIFFERNCES spelling in their names while the key
        /// text spells find_differences, so code must refer to them by the names as written. Level1
        /// adds a necessary_differences count beside duration and stars.
        /// </summary>
        public const string FINDDIFFERNCESCORRECTDIFFERENCESTRING = "game_variables.find_differences_game.general.correct_difference";
        public const string FINDDIFFERNCESZOOMINSTRING = "game_variables.find_differences_game.general.zoom_in_time";
        public const string FINDDIFFERNCESLEVEL1DURATIONSTRING = "game_variables.find_differences_game.level1.duration";
        public const string FINDDIFFERNCESLEVEL1NECESSARYDIFFERENCESSTRING = "game_variables.find_differences_game.level1.necessary_differences";
        public const string FINDDIFFERNCESLEVEL1CATEGORY1STRING = "game_variables.find_differences_game.level1.first_star";
        public const string FINDDIFFERNCESLEVEL1CATEGORY2STRING = "game_variables.find_differences_game.level1.second_star";
        public const string FINDDIFFERNCESLEVEL1CATEGORY3STRING = "game_variables.find_differences_game.level1.third_star";

        /// <summary>
        /// Match-making memory keys are the only ones here whose text states a unit, millis, for
        /// three timings: the general wait before the after-game screen and the level1 uncovered
        /// start and fail times.
        /// </summary>
        public const string MATCHMAKINGMILLISTOAFTERSTRING = "game_variables.match_making_memory_game.general.millis_to_after_game_screen";
        public const string MATCHMAKINGLEVEL1UNCOVEREDSTARTSTRING = "game_variables.match_making_memory_game.level1.uncovered_start_millis";
        public const string MATCHMAKINGLEVEL1UNCOVEREDFAILSTRING = "game_variables.match_making_memory_game.level1.uncovered_fail_millis";
        public const string MATCHMAKINGLEVEL1FREETRIALSSTRING = "game_variables.match_making_memory_game.level1.free_trials";
        public const string MATCHMAKINGLEVEL1MAXPOINTSSTRING = "game_variables.match_making_memory_game.level1.max_points";
        public const string MATCHMAKINGLEVEL1EXTRATRIALPENALTYSTRING = "game_variables.match_making_memory_game.level1.extra_trial_penalty";
        public const string MATCHMAKINGLEVEL1CARDAMOUNTSTRING = "game_variables.match_making_memory_game.level1.card_amount";
        public const string MATCHMAKINGLEVEL1CATEGORY1STRING = "game_variables.match_making_memory_game.level1.first_star";
        public const string MATCHMAKINGLEVEL1CATEGORY2STRING = "game_variables.match_making_memory_game.level1.second_star";
        public const string MATCHMAKINGLEVEL1CATEGORY3STRING = "game_variables.match_making_memory_game.level1.third_star";

        /// <summary>
        /// One-handed bandit keys: margin_parts_width_fraction names a fraction, matching the
        /// double field in GameValues, and level1 adds roll amount and roller speed next to
        /// duration and stars.
        /// </summary>
        public const string ONEHANDEDMARGINPARTSWIDTHSTRING = "game_variables.one_handed_bandit_game.general.margin_parts_width_fraction";
        public const string ONEHANDEDBASEPOINTSSTRING = "game_variables.one_handed_bandit_game.general.base_points";
        public const string ONEHANDEDPERROLLBONUSSTRING = "game_variables.one_handed_bandit_game.general.per_roll_bonus";
        public const string ONEHANDEDGLOWUPTIMESTRING = "game_variables.one_handed_bandit_game.general.glow_up_time";
        public const string ONEHANDEDLEVEL1DURATIONSTRING = "game_variables.one_handed_bandit_game.level1.duration";
        public const string ONEHANDEDLEVEL1ROLLAMOUNTSTRING = "game_variables.one_handed_bandit_game.level1.roll_amount";
        public const string ONEHANDEDLEVEL1ROLLERSPEEDSTRING = "game_variables.one_handed_bandit_game.level1.roller_speed";
        public const string ONEHANDEDLEVEL1CATEGORY1STRING = "game_variables.one_handed_bandit_game.level1.first_star";
        public const string ONEHANDEDLEVEL1CATEGORY2STRING = "game_variables.one_handed_bandit_game.level1.second_star";
        public const string ONEHANDEDLEVEL1CATEGORY3STRING = "game_variables.one_handed_bandit_game.level1.third_star";

        /// <summary>
        /// Rubber game keys hold a general boost area modifier, base points and answer multiplier,
        /// and level1 an area value beside duration and the star thresholds.
        /// </summary>
        public const string RUBBERBOOSTAREAMODSTRING = "game_variables.rubber_game.general.boost_area_mod";
        public const string RUBBERBASEPOINTSSTRING = "game_variables.rubber_game.general.base_points";
        public const string RUBBERCORRECTANSWERMULTIPLIERSTRING = "game_variables.rubber_game.general.correct_answer_multiplier";
        public const string RUBBERLEVEL1DURATIONSTRING = "game_variables.rubber_game.level1.duration";
        public const string RUBBERLEVEL1AREASTRING = "game_variables.rubber_game.level1.area";
        public const string RUBBERLEVEL1CATEGORY1STRING = "game_variables.rubber_game.level1.first_star";
        public const string RUBBERLEVEL1CATEGORY2STRING = "game_variables.rubber_game.level1.second_star";
        public const string RUBBERLEVEL1CATEGORY3STRING = "game_variables.rubber_game.level1.third_star";

        /// <summary>
        /// Sling shot keys use the sling_shot segment without a _game suffix, unlike the other
        /// games. The mistrail penalty key sits under level1 although its constant name has no
        /// LEVEL1 part.
        /// </summary>
        public const string SLINGSHOTCORRECTSTRIPSTRING = "game_variables.sling_shot.general.correct_strip";
        public const string SLINGSHOTMISTRAILPENALTYSTRING = "game_variables.sling_shot.level1.mistrail_penalty";
        public const string SLINGSHOTLEVEL1DURATIONSTRING = "game_variables.sling_shot.level1.duration";
        public const string SLINGSHOTLEVEL1CATEGORY1STRING = "game_variables.sling_shot.level1.first_star";
        public const string SLINGSHOTLEVEL1CATEGORY2STRING = "game_variables.sling_shot.level1.second_star";
        public const string SLINGSHOTLEVEL1CATEGORY3STRING = "game_variables.sling_shot.level1.third_star";

        /// <summary>
        /// Spot game keys are all general: duration, loot type and points, with no level1 keys and
        /// no star thresholds.
        /// </summary>
        public const string SPOTDURATIONSTRING = "game_variables.spot_game.general.duration";
        public const string SPOTLOOTTYPESTRING = "game_variables.spot_game.general.loot_type";
        public const string SPOTPOINTSSTRING = "game_variables.spot_game.general.points";

        /// <summary>
        /// Swap game keys: general tile counts, then level1 duration and stars, then two more
        /// general scoring keys placed after the level1 block; the startpoints segment is written
        /// as one word.
        /// </summary>
        public const string SWAPBOUNDTILESSTRING = "game_variables.swap_game.general.bound_tiles";
        public const string SWAPTOTALTILESSTRING = "game_variables.swap_game.general.total_tiles";
        public const string SWAPLEVEL1DURATIONSTRING = "game_variables.swap_game.level1.duration";
        public const string SWAPLEVEL1CATEGORY1STRING = "game_variables.swap_game.level1.first_star";
        public const string SWAPLEVEL1CATEGORY2STRING = "game_variables.swap_game.level1.second_star";
        public const string SWAPLEVEL1CATEGORY3STRING = "game_variables.swap_game.level1.third_star";
        public const string SWAPPOINTSPERTILESTRING = "game_variables.swap_game.general.points_per_tile";
        public const string SWAPSTARTPOINTSSTRING = "game_variables.swap_game.general.startpoints";
    }
}
