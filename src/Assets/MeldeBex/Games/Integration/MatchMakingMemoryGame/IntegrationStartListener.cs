/*
 * Starts its integration by activating the assigned root object.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.MatchMakingMemoryGame
{
	internal class IntegrationStartListener : AbstractIntegrationStartListener
	{
		public GameObject root;

		public override void StartIntegration()
		{
			root.SetActive(true);
		}
	}
}
