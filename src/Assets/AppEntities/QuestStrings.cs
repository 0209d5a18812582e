/*
 * Constant dotted keys for five quest areas: lake, street, funpark, forest and mountain. Each area
 * has the same six keys: a max points value, two treasure point marks, and the first, second and
 * final treasure lists. QuestValues holds a matching default field for every key.
 */
namespace Assets.AppEntities
{
	internal class QuestStrings
	{
		
		public const string LAKEMAXPOINTSSTRING = "quest.lake.max_points";
		/// <summary>
		/// The two treasure points keys pair with QuestValues fields that hold fractions below 1
		/// rather than point counts.
		/// </summary>
		public const string LAKEFIRSTTREASUREPOINTSSTRING = "quest.lake.first_treasure_points";
		public const string LAKESECONDTREASUREPOINTSSTRING = "quest.lake.second_treasure_points";
		/// <summary>
		/// The treasure keys pair with item lists in QuestValues, so the value behind each is a
		/// list of items, not a number.
		/// </summary>
		public const string LAKEFIRSTTREASURESTRING = "quest.lake.first_treasure";
		public const string LAKESECONDTREASURESTRING = "quest.lake.second_treasure";
		public const string LAKEFINALTREASURESTRING = "quest.lake.final_treasure";

		/// <summary>
		/// Each later area block repeats the lake pattern, with only the middle segment of the key
		/// changed.
		/// </summary>
		public const string STREETMAXPOINTSSTRING = "quest.street.max_points";
		public const string STREETFIRSTTREASUREPOINTSSTRING = "quest.street.first_treasure_points";
		public const string STREETSECONDTREASUREPOINTSSTRING = "quest.street.second_treasure_points";
		public const string STREETFIRSTTREASURESTRING = "quest.street.first_treasure";
		public const string STREETSECONDTREASURESTRING = "quest.street.second_treasure";
		public const string STREETFINALTREASURESTRING = "quest.street.final_treasure";

		public const string FUNPARKMAXPOINTSSTRING = "quest.funpark.max_points";
		public const string FUNPARKFIRSTTREASUREPOINTSSTRING = "quest.funpark.first_treasure_points";
		public const string FUNPARKSECONDTREASUREPOINTSSTRING = "quest.funpark.second_treasure_points";
		public const string FUNPARKFIRSTTREASURESTRING = "quest.funpark.first_treasure";
		public const string FUNPARKSECONDTREASURESTRING = "quest.funpark.second_treasure";
		public const string FUNPARKFINALTREASURESTRING = "quest.funpark.final_treasure";

		public const string FORESTKMAXPOINTSSTRING = "quest.forest.max_points";
		public const string FORESTFIRSTTREASUREPOINTSSTRING = "quest.forest.first_treasure_points";
		public const string FORESTSECONDTREASUREPOINTSSTRING = "quest.forest.second_treasure_points";
		public const string FORESTFIRSTTREASURESTRING = "quest.forest.first_treasure";
		public const string FORESTSECONDTREASURESTRING = "quest.forest.second_treasure";
		public const string FORESTFINALTREASURESTRING = "quest.forest.final_treasure";

		/// <summary>
		/// Mountain is the last area, and its QuestValues defaults have the highest max points,
		/// 2800.
		/// </summary>
		public const string MOUNTAINKMAXPOINTSSTRING = "quest.mountain.max_points";
		public const string MOUNTAINFIRSTTREASUREPOINTSSTRING = "quest.mountain.first_treasure_points";
		public const string MOUNTAINSECONDTREASUREPOINTSSTRING = "quest.mountain.second_treasure_points";
		public const string MOUNTAINFIRSTTREASURESTRING = "quest.mountain.first_treasure";
		public const string MOUNTAINSECONDTREASURESTRING = "quest.mountain.second_treasure";
		public const string MOUNTAINFINALTREASURESTRING = "quest.mountain.final_treasure";
	}

}
