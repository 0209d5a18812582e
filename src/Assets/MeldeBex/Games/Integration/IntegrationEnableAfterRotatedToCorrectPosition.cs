/*
 * Starts its integration by activating the assigned root object.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration
{
	internal class IntegrationEnableAfterRotatedToCorrectPosition : AbstractIntegrationStartListener
	{
		public GameObject root;

		public override void StartIntegration()
		{
			root.SetActive(true);
		}
	}
}
