/*
 * Validates the prize shipping form and sends a prize confirmation request to the server.
 * PrefillShippingFields calls SetIsMale when the form opens. SaveShipping then checks the fields
 * in a fixed order and stops at the first invalid one with a localized message. On valid input it
 * builds a PrizeConfirmAction, shows a loading dialogue and runs the request through
 * NetworkService. The success callback clears the won prizes and returns to the portal, the error
 * callback maps the server's reason to a message, and both callbacks hide the loading dialogue.
 */
using Assets.MeldeBex.Services;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.principal.player;
using com.jalvaria.core.exception.rest.annotation;
using System;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.GameSelection;
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.GUI.UIElements.WinPopup;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Application;

namespace Assets.MeldeBex.MainMenu.WinDialogue
{
    class SaveShippingScript : MonoBehaviour
    {
        public InputField emailField;
        public InputField firstNameField;
        public InputField lastNameField;
        public InputField streetField;
        public InputField streetNumberField;
        public InputField zipCodeField;
        public InputField cityField;
        public InputField birthdayField;
        public Button femaleButton;
        public Button maleButton;
        public Text errorText;
        /// <summary>
        /// Country sent with every confirmation; the form has no country field.
        /// </summary>
        private const string GERMANY = "Germany";
        private static Logger logger = new Logger(typeof(SaveShippingScript));
        /// <summary>
        /// Set only through SetIsMale; SaveShipping refuses to send while it is UNDEFINED.
        /// </summary>
        private Sex gender;

        /// <summary>
        /// true selects MALE and false selects FEMALE; this method cannot reset the value to
        /// UNDEFINED.
        /// </summary>
        public void SetIsMale(bool isMale)
        {
            if (isMale)
            {
                gender = Sex.MALE;
            } 
            else
            {
                gender = Sex.FEMALE;
            }
        }

        public void SaveShipping()
        {
            // Clears any message left from a previous attempt before validating again.
            errorText.GetComponent<Text>().text = string.Empty;

            // Inputs are trimmed, and the email is also lower-cased, so the validated strings are
            // exactly the ones sent in the action.
            string email = emailField.text.Trim().ToLower();
            string firstName = firstNameField.text.Trim();
            string lastname = lastNameField.text.Trim();
            string street = streetField.text.Trim();
            string streetNumber = streetNumberField.text.Trim();
            string city = cityField.text.Trim();
            string zipCode = zipCodeField.text.Trim();
            string birthday = birthdayField.text.Trim();
            DateTime? birthdayDate = null;

            // Each check returns on failure, so only the first invalid field is reported, in this
            // order: email, first name, last name, street, number, zip code, city, birthday,
            // gender.
            if (!ValidationUtil.IsEmailValid(email))
            {
                DisplayErrorMessage("emailNotValid");
                return;
            }

            if (!ValidationUtil.IsFirstNameValid(firstName))
            {
                DisplayErrorMessage("firstNameNotValid");
                return;
            }
            
            if (!ValidationUtil.IsLastNameValid(lastname))
            {
                DisplayErrorMessage("lastNameNotValid");
                return;
            }
            
            if (!ValidationUtil.IsStreetValid(street))
            {
                DisplayErrorMessage("streetNotValid");
                return;
            }

            if (!ValidationUtil.IsStreetNumberValid(streetNumber))
            {
                DisplayErrorMessage("streetNumberNotValid");
                return;
            }

            if (!ValidationUtil.IsZipCodeValid(zipCode))
            {
                DisplayErrorMessage("zipCodeNotValid");
                return;
            }

            if (!ValidationUtil.IsCityValid(city))
            {
                DisplayErrorMessage("cityNotValid");
                return;
            }

            // The birthday is required. An empty field gives fieldEmpty. A value that is not
            // exactly dd.MM.yyyy or not a real date, such as 1990-03-05 or 31.02.1990, makes
            // ParseExact throw FormatException and gives birthdayNotValid.
            if (!String.IsNullOrEmpty(birthday))
            {
                try
                {
                    //      dd.MM.yyyy
                    logger.Debug("birthdaystring: " + birthday);
                    // InvariantCulture keeps the parse independent of the device's locale.
                    birthdayDate = DateTime.ParseExact(birthday, "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    logger.Debug("birthdayDate day " + birthdayDate.Value.Day.ToString());
                    logger.Debug("birthdayDate month " + birthdayDate.Value.Month.ToString());
                    logger.Debug("birthdayDate year " + birthdayDate.Value.Year.ToString());
                }
                catch (FormatException f)
                {
                    logger.Error(f.Message);
                    DisplayErrorMessage("birthdayNotValid");
                    return;
                }
            }
            else
            {
                DisplayErrorMessage("fieldEmpty");
                return;
            }
            
            // Gender is checked last; UNDEFINED means neither gender was chosen nor prefilled.
            if (gender == Sex.UNDEFINED)
            {
                DisplayErrorMessage("genderFailed");
                return;
            }

            PrizeConfirmAction action = new PrizeConfirmAction();
            action.birthday = birthdayDate;
            action.city = city;
            action.country = GERMANY;
            action.emailAddress = email;
            action.firstName = firstName;
            action.gender = gender;
            action.lastName = lastname;
            action.number = streetNumber;
            action.street = street;
            action.zipCode = zipCode;

            // Lets ActionService fill its common fields on the action before the action is wrapped
            // in the request.
            ActionService.FillCommonFieldsInAction(action);

            PrizeConfirmRequest request = new PrizeConfirmRequest();
            request.action = action;

            PrizeConfirmTask confirmTask = new PrizeConfirmTask(request);
                        
            // The loading dialogue stays up until one of the two callbacks hides it.
            DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);

            logger.Debug("firing request");

            NetworkService.ExecuteTask<PrizeConfirmResponse>(confirmTask,
                (PrizeConfirmResponse prizeConfirmResponse) =>
                {
                    logger.Debug("success");
                    DisplayFullscreenDialogues.HideFullScreenDialogue();

                    JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
                    // Drops the application's wonPrizes once the server has accepted the
                    // confirmation.
                    application.wonPrizes = null;

                    // Re-enables the game container buttons and returns to the standard UI on the
                    // Portal scene before showing the shipping confirmation dialogue.
                    GameContainerActor.allowedToUseButtons = true;
                    
                    GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");
                    canvasManager.GetComponent<SoundSystem>().PlaySoundEffect("button");

                    CanvasManager manager = canvasManager.GetComponent<CanvasManager>();
                    manager.changeUIPanel(manager.standardUIPanel);

                    manager.ChangeStandardUI(SwipingScenes.Portal);
                    DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.ShippingConfirmDialogue);
                }, (RestExceptionResponseBody restExceptionResponseBody) =>
                {
                    logger.Error("error " + restExceptionResponseBody.reason);

                    // Known reasons load a localized text by id, and any other reason shows a
                    // fixed English message. This path sets errorText directly, without the Text
                    // not found fallback of DisplayErrorMessage.
                    if (restExceptionResponseBody.reason == RestExceptionReason.EMAIL_ALREADY_EXISTS)
                    {
                        errorText.text = TextUtils.LoadStringFromId("emailAlreadyTaken");
                    } 
                    else if (restExceptionResponseBody.reason == RestExceptionReason.PRIZE_ALREADY_ACCEPTED)
                    {
                        errorText.text = TextUtils.LoadStringFromId("usernameAlreadyTaken");
                    }
                    else if (restExceptionResponseBody.reason == RestExceptionReason.PRIZE_ALREADY_ACCEPTED_UNVERIFIED_EMAIL)
                    {
                        errorText.text = TextUtils.LoadStringFromId("usernameAlreadyTaken");
                    }
                    else if (restExceptionResponseBody.reason == RestExceptionReason.PRIZE_ALREADY_SENT)
                    {
                        errorText.text = TextUtils.LoadStringFromId("usernameAlreadyTaken");
                    }
                    else if (restExceptionResponseBody.reason == RestExceptionReason.PRIZE_ALREADY_SENT)
                    {
                        errorText.text = TextUtils.LoadStringFromId("usernameAlreadyTaken");
                    }
                    else if (restExceptionResponseBody.reason == RestExceptionReason.LOTTERY_WINNER_CREDENTIALS)
                    {
                        errorText.text = TextUtils.LoadStringFromId("usernameAlreadyTaken");
                    }
                    else
                    {
                        errorText.text = "PrizeConfirm failed, contact Jalvaria";
                    }
                    // The loading dialogue is hidden after the message is set, leaving the form
                    // open for another attempt.
                    DisplayFullscreenDialogues.HideFullScreenDialogue();
                });
        }

        /// <summary>
        /// Shows the localized text for textID in errorText and logs it. An empty lookup result
        /// shows Text not found! instead, so the user still sees a message.
        /// </summary>
        private void DisplayErrorMessage(string textID)
        {
            string errormessage = TextUtils.LoadStringFromId(textID);
            logger.Debug("Error message: " + errormessage);

            if (errormessage.Length != 0)
            {
                errorText.GetComponent<Text>().text = errormessage;
            }
            else
            {
                errorText.GetComponent<Text>().text = "Text not found!";
            }
        }
    }
}
