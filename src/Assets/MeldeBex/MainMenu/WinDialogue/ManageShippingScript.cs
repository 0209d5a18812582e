/*
 * Swaps between the shipping form and the win popup, so one of the two is active: showing the form
 * hides the popup, and cancelling restores it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.WinDialogue
{
    class ManageShippingScript : MonoBehaviour
    {
        public GameObject shippingContainer;
        public GameObject winPopup;

        public void ShowShipping()
        {
            shippingContainer.SetActive(true);
            winPopup.SetActive(false);
        }

        public void CanceShipping()
        {
            shippingContainer.SetActive(false);
            winPopup.SetActive(true);
        }
    }
}
