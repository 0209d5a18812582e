using UnityEngine;

namespace Assets.MeldeBex.Games.Integration
{
	/// <summary>
	/// Starts the banner's fade animation and disables this component.
	/// </summary>
	internal class FadeOutIntegrationDescription : MonoBehaviour
	{
		public void DestroyDescriptionBanner()
		{
			GameObject gameObject = GameObject.Find("IntegrationDescriptionBanner");
			if (gameObject != null)
			{
				Animator component = gameObject.GetComponent<Animator>();
				component.enabled = true;
			}
			base.enabled = false;
		}
	}
}
