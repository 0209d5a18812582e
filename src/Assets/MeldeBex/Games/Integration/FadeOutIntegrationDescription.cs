/*
 * Starts the description banner's animation by enabling its Animator, when the banner exists, and
 * then disables this component.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration
{
	internal class FadeOutIntegrationDescription : MonoBehaviour
	{
		public void DestroyDescriptionBanner()
		{
			GameObject descriptionBanner = GameObject.Find("IntegrationDescriptionBanner");
			if (descriptionBanner != null)
			{
				descriptionBanner.GetComponent<Animator>().enabled = true;
			}
			enabled = false;
		}
	}
}
