/*
 * Update button handler that opens the app's store page through Application.OpenURL.
 */
using UnityEngine;

namespace Assets.MeldeBex.GUI.UIElements.UpdateDialogue
{
    class UpdateDialogueButtonScript : MonoBehaviour
    {
        public void UpdateClicked()
        {
            UnityEngine.Application.OpenURL("market://details?id=com.jalvaria.android2");
        }
    }
}
