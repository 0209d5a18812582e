/*
 * Constant dotted keys under loot_system, each naming one lettered entry in one of three
 * categories; LootValues has a field whose name matches each key.
 */
namespace Assets.AppEntities
{
	internal class LootStrings
	{
		//JSON KEYS
		public const string LOOTSYSTEMCATEGORY1CSTRING = "loot_system.category1.c";
		public const string LOOTSYSTEMCATEGORY1DSTRING = "loot_system.category1.d";
		public const string LOOTSYSTEMCATEGORY1ESTRING = "loot_system.category1.e";
		
		/// <summary>
		/// Categories 2 and 3 also carry an a entry, which category 1 has no key for.
		/// </summary>
		public const string LOOTSYSTEMCATEGORY2ASTRING = "loot_system.category2.a";
		public const string LOOTSYSTEMCATEGORY2CSTRING = "loot_system.category2.c";
		public const string LOOTSYSTEMCATEGORY2DSTRING = "loot_system.category2.d";
		public const string LOOTSYSTEMCATEGORY2ESTRING = "loot_system.category2.e";
		
		public const string LOOTSYSTEMCATEGORY3ASTRING = "loot_system.category3.a";
		public const string LOOTSYSTEMCATEGORY3CSTRING = "loot_system.category3.c";
		public const string LOOTSYSTEMCATEGORY3DSTRING = "loot_system.category3.d";
		public const string LOOTSYSTEMCATEGORY3ESTRING = "loot_system.category3.e";
		
	}

}
