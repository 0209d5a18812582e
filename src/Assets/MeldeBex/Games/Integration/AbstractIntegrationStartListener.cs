/*
 * Base class for integration starters: during Awake, each one registers itself with the
 * IntegrationStarter on "IntegrationMaster".
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration
{
	internal abstract class AbstractIntegrationStartListener : MonoBehaviour
	{
		private void Awake()
		{
			GameObject.Find("IntegrationMaster").GetComponent<IntegrationStarter>().SetIntegrationlStartListenerInterface(this);
		}

		public abstract void StartIntegration();
	}
}
