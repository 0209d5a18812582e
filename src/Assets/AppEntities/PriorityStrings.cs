/*
 * Constant dotted keys under priority, one for each of eight mini games.
 */
namespace Assets.AppEntities
{
	internal class PriorityStrings
	{
		//JSON KEYS
		public const string SLINGSHOTGAMESTRING = "priority.sling_shot_game";
		public const string ONEHANDEDBANDITGAMESTRING = "priority.one_handed_bandit_game";
		public const string SWAPGAMESTRING = "priority.swap_game";
		public const string RUBBERGAMESTRING = "priority.rubber_game";
		public const string FINDDIFFERENCESGAMESTRING = "priority.find_differences_game";
		public const string BLOCKGAMESTRING = "priority.block_game";
		/// <summary>
		/// spot_game has no matching weight in ItemProbabilities, which covers the other seven
		/// games plus diamonds.
		/// </summary>
		public const string SPOTGAMESTRING = "priority.spot_game";
		public const string MATCHMAKINGMEMORYGAMESTRING = "priority.match_making_memory_game";
		
		public PriorityStrings()
		{
		}

	}

}
