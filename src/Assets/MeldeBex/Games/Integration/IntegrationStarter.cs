/*
 * Starts the registered integration one frame after the static ready flag is raised, or at
 * registration if that frame has already passed. Starting resets the flag, drops the listener and
 * disables this component, so each integration starts only once.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration
{
	internal class IntegrationStarter : MonoBehaviour
	{
		public AbstractIntegrationStartListener abstractIntegrationStartListener;

		internal static bool readyToStartIntegration = false;

		private bool startIntegrationNextTime;

		private void Update()
		{
			if (readyToStartIntegration)
			{
				if (startIntegrationNextTime)
				{
					StartIntegration();
				}
				startIntegrationNextTime = true;
			}
		}

		public void StartIntegration()
		{
			// Without a listener nothing happens; a listener that registers later triggers the
			// start.
			if (abstractIntegrationStartListener != null)
			{
				startIntegrationNextTime = false;
				readyToStartIntegration = false;
				abstractIntegrationStartListener.StartIntegration();
				abstractIntegrationStartListener = null;
				enabled = false;
			}
		}

		public void SetIntegrationlStartListenerInterface(AbstractIntegrationStartListener abstractIntegrationStartListener)
		{
			this.abstractIntegrationStartListener = abstractIntegrationStartListener;
			if (startIntegrationNextTime)
			{
				StartIntegration();
			}
		}
	}
}
