/*
 * Default loot numbers, one per LootStrings key; every e entry starts at zero, and the d value
 * grows from 7 to 13 to 21 across the categories.
 */
namespace Assets.AppEntities
{
	internal class LootValues
	{
		public double category1c = 1;
		public double category1d = 7;
		public double category1e = 0;
		
		public double category2a = 2;
		public double category2c = 1;
		public double category2d = 13;
		public double category2e = 0;
		
		public double category3a = 1.8;
		public double category3c = 1;
		public double category3d = 21;
		public double category3e = 0;

	}

}
