/*
 * Fills the retry dialogue: the main text names either a secure-connection error or a general
 * connection error, and a button reveals extra detail text.
 */
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.GUI.UIElements
{
    class RetryDialogTextModifierScript : MonoBehaviour
    {
        public Text textObject;
        public Text detailText;
        public Button button;

        public string detailString;

        public void ChangeTextForSSL(bool isSSL)
        {
            if (isSSL)
            {
                textObject.text = TextUtils.LoadStringFromId("SSLErrorText");
            }
            else
            {
                textObject.text = TextUtils.LoadStringFromId("ConnectionErrorText");
            }
        }

        /// <summary>
        /// The button hides itself, so the detail can only be revealed once, and whatever
        /// detailString holds at click time is copied into detailText.
        /// </summary>
        public void DisplayMoreInformation()
        {
            button.gameObject.SetActive(false);
            detailText.text = detailString;
        }
    }
}
