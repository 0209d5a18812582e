/*
 * Ties a retry dialog's visibility to the integration pause: enabling this object pauses the
 * integration and disabling it resumes it. The controller is looked up by object name each time,
 * and nothing happens when no object named IntegrationController exists.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games
{
    class IntegrationRetryDialogCommunicator : MonoBehaviour
    {
        void OnEnable()
        {
            IntegrationController integrationController = GetIntegrationController();
            

            if (integrationController != null)
            {
                integrationController.PauseOrContinueGameIntegration(true);
            }
        }

        void OnDisable()
        {
            IntegrationController integrationController = GetIntegrationController();
            if (integrationController != null)
            {
                integrationController.PauseOrContinueGameIntegration(false);
            }

        }

        private IntegrationController GetIntegrationController()
        {
            GameObject go = GameObject.Find("IntegrationController");
            if (go != null)
            {
                return go.GetComponent<IntegrationController>();
            }
            return null;
        }

    }
}
