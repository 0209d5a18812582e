/*
 * Holds texts.faqs, the dotted key for the FAQ text whose default TextValues keeps.
 */
namespace Assets.AppEntities
{
	internal class TextStrings
	{		
		
		public const string FAQSTRING = "texts.faqs";
	}

}
