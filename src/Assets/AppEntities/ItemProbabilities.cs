/*
 * Holds eight per-item weights, one for diamonds and one per game boost. All start at zero until
 * set, and CalculateTotalProbability adds them into totalProbability.
 */
namespace Assets.AppEntities
{
	internal class ItemProbabilities
	{
		public double diamondProbability;
		public double swapGameBoostProbability;
		public double rubberGameBoostProbability;
		public double slingShotGameBoostProbability;
		public double oneHandedBaditGameBoostProbability;
		public double matchMakingMemoryGameBoostProbability;
		public double findDifferencesGameBoostProbability;
		public double blockGameBoostProbability;

		public double totalProbability;


		public ItemProbabilities ()
		{
		}

		public void CalculateTotalProbability ()
		{
			// Cleared first so that calling again after a weight changes gives a fresh sum rather
			// than adding to the old one. With diamondProbability 0.5, blockGameBoostProbability
			// 0.25 and the rest zero, the total is 0.75.
			totalProbability = 0;
			
			totalProbability += diamondProbability;
			totalProbability += swapGameBoostProbability;
			totalProbability += rubberGameBoostProbability;
			totalProbability += slingShotGameBoostProbability;
			totalProbability += oneHandedBaditGameBoostProbability;
			totalProbability += matchMakingMemoryGameBoostProbability;
			totalProbability += findDifferencesGameBoostProbability;
			totalProbability += blockGameBoostProbability;
		}

	}

}
