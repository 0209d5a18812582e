/*
 * Pre-fills the shipping form from the stored player profile each time the form is enabled, so a
 * returning winner only edits what changed. Gender is passed into the linked SaveShippingScript as
 * well as shown on the buttons, because the save step reads its own gender field, not the buttons.
 * The email comes from the application's player rather than the profile, and it is filled even
 * when no profile exists.
 */
using Assets.MeldeBex.Application;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.entities.principal.player;
using Assets.MeldeBex.MainMenu.WinDialogue;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Assets.MeldeBex.GUI.UIElements.WinPopup
{
    class PrefillShippingFields : MonoBehaviour
    {

        public Button femaleButton;
        public Button maleButton;
        public InputField birthdayField;
        public InputField firstNameField;
        public InputField lastNameField;
        public InputField streetField;
        public InputField streetNumberField;
        public InputField zipCodeField;
        public InputField cityField;
        public InputField emailField;
        public SaveShippingScript saveShippingScript;

        void OnEnable()
        {
            JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
            PlayerProfile player = application.playerProfile;

            if (player != null)
            {
                // The button for the stored gender is made non-interactable to show it as chosen.
                // A gender that is neither FEMALE nor MALE leaves both the buttons and the save
                // script untouched.
                if (player.gender == Sex.FEMALE)
                {
                    saveShippingScript.SetIsMale(false);
                    femaleButton.interactable = false;
                    maleButton.interactable = true;
                }
                else if (player.gender == Sex.MALE)
                {
                    saveShippingScript.SetIsMale(true);
                    femaleButton.interactable = true;
                    maleButton.interactable = false;
                }

                if (player.birthday != null)
                {
                    // Uses the same dd.MM.yyyy pattern that SaveShipping parses, so a pre-filled
                    // date such as 05.03.1990 passes validation unchanged.
                    birthdayField.text = string.Format("{0:dd.MM.yyyy}", player.birthday);
                }

                // A null value leaves whatever text the field already holds.
                if (player.firstName != null)
                {
                    firstNameField.text = player.firstName;
                }

                if (player.lastName != null)
                {
                    lastNameField.text = player.lastName;
                }

                if (player.street != null)
                {
                    streetField.text = player.street;
                }

                if (player.number != null)
                {
                    streetNumberField.text = player.number;
                }

                if (player.zipCode != null)
                {
                    zipCodeField.text = player.zipCode;
                }

                if (player.city != null)
                {
                    cityField.text = player.city;
                }
            }

            if (application.player != null && application.player.emailAddress != null)
            {
                emailField.text = application.player.emailAddress;
            }
        }
    }
}
