/*
 * Default quest numbers and rewards for the five areas keyed in QuestStrings. Each area has a
 * maximum point total, two treasure marks given as fractions of that total, and three item lists.
 * Field initializers build new item objects for each QuestValues instance, so no list is shared
 * between instances.
 */
using System.Collections.Generic;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.entities.item.boost;

namespace Assets.AppEntities
{
	internal class QuestValues
	{
		
		public int lakeMaxPoints = 1300;
		/// <summary>
		/// Multiplied by lakeMaxPoints these give about 400 and 900 points: 0.3077 × 1300 ≈ 400 and
		/// 0.6923 × 1300 ≈ 900.
		/// </summary>
		public float lakeFirstTreasurePoints = 0.3077f;
		public float lakeSecondTreasurePoints = 0.6923f;
		/// <summary>
		/// Repeated items are separate objects, so a list's count is the quantity of that item in
		/// the treasure; here it holds two block game boosts.
		/// </summary>
		public List<Item> lakeFirstTreasure = new List<Item> () { new BlockGameBoost (), new BlockGameBoost () };
		/// <summary>
		/// A coin reward is one CoinBag whose coins field is set in its initializer, here 1000.
		/// </summary>
		public List<Item> lakeSecondTreasure = new List<Item> () { new BlockGameBoost (), new BlockGameBoost (), new CoinBag () { coins = 1000 } };
		public List<Item> lakeFinalTreasure = new List<Item> () { new Ticket () };

		public int streetMaxPoints = 1500;
		public float streetFirstTreasurePoints = 0.2f;
		public float streetSecondTreasurePoints = 0.7333f;
		public List<Item> streetFirstTreasure = new List<Item> () { new CoinBag () { coins = 800 } };
		public List<Item> streetSecondTreasure = new List<Item> () { new RubberGameBoost (), new RubberGameBoost (), new CoinBag () { coins = 1000 } };
		public List<Item> streetFinalTreasure = new List<Item> () { new Ticket (), new CoinBag () { coins = 2500 } };

		public int funparkMaxPoints = 2200;
		public float funparkFirstTreasurePoints = 0.4041f;
		public float funparkSecondTreasurePoints = 0.8182f;	
		public List<Item> funparkFirstTreasure = new List<Item> () { new OneHandedBanditGameBoost (), new OneHandedBanditGameBoost () };
		public List<Item> funparkSecondTreasure = new List<Item> () { new Ticket () };
		public List<Item> funparkFinalTreasure = new List<Item> () { new Ticket (), new CoinBag () { coins = 1000 } };

		public int forestMaxPoints = 1600;
		public float forestFirstTreasurePoints = 0.3125f;
		/// <summary>
		/// The forest marks come to 0.3125 × 1600 = 500 and 0.5625 × 1600 = 900 points.
		/// </summary>
		public float forestSecondTreasurePoints = 0.5625f;	
		public List<Item> forestFirstTreasure = new List<Item> () { new FindDifferencesGameBoost (), new FindDifferencesGameBoost () };
		public List<Item> forestSecondTreasure = new List<Item> () { new MatchMakingMemoryGameBoost (), new MatchMakingMemoryGameBoost (), new SwapGameBoost (), new SwapGameBoost () };
		public List<Item> forestFinalTreasure = new List<Item> () { new Ticket () };

		public int mountainMaxPoints = 2800;
		/// <summary>
		/// The mountain marks come to about 1000 and 2200 of 2800.
		/// </summary>
		public float mountainFirstTreasurePoints = 0.3571f;
		public float mountainSecondTreasurePoints = 0.7857f;	
		public List<Item> mountainFirstTreasure = new List<Item> () { new SlingShotGameBoost (), new SlingShotGameBoost () };
		public List<Item> mountainSecondTreasure = new List<Item> () { new SlingShotGameBoost (), new SlingShotGameBoost (), new SlingShotGameBoost () };
		public List<Item> mountainFinalTreasure = new List<Item> () { new Ticket (), new Ticket () };



	}

}
