/*
 * Default text for the texts.faqs key: the field faqs holds FAQ.
 */
namespace Assets.AppEntities
{
	internal class TextValues
	{			
		
		public string faqs = "FAQ";

	}



}
