/*
 * Lets the player edit their account and profile details and send the changes to the server. Init
 * fills the input fields and gender buttons from the cached application data whenever the panel is
 * enabled. SaveButtonPressed snapshots the inputs into fields, compares them with the cached
 * values and validates them. When something differs, it shows a loading dialogue and sends a
 * ProfileUpdateRequest. If a password of more than five characters was entered, a salt is fetched
 * first and the password is hashed on a worker thread, and Update then sends the request from the
 * main thread. A successful reply copies the new values into the cached application, saves it to
 * disk and returns to the standard UI.
 */
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.entities.principal.player;
using UnityEngine;
using UnityEngine.UI;
using BCrypt.Net;
using System.Threading;
using com.jalvaria.core.exception.rest.annotation;
using System;

namespace Assets.MeldeBex.MainMenu.Profile
{
    public class ProfileScript : MonoBehaviour
    {
        public InputField userNameField;
        public InputField emailField;
        public InputField passwordField;
        public InputField firstNameField;
        public InputField lastNameField;
        public InputField streetField;
        public InputField streetNumberField;
        public InputField zipCodeField;
        public InputField cityField;
        public InputField countryField;
        public Button femaleButton;
        public Button maleButton;
        /// <summary>
        /// Found among child objects in Awake; it supplies the chosen age range on save and shows
        /// the stored one in Init.
        /// </summary>
        private AgeButtonsCollection ageButtonsCollection;
        public Text errorText;
        /// <summary>
        /// BCrypt hash of the entered password, or null when the request should carry no new
        /// password. It is set to null before each hashless send so an earlier hash is not sent
        /// again.
        /// </summary>
        private String hashed;
        /// <summary>
        /// Set by the hashing thread once hashed is ready and cleared by Update after it sends the
        /// request, so each finished hash sends one request.
        /// </summary>
        private Boolean isFinished;
        /// <summary>
        /// Salt returned by the salt request; it is stored before the hashing thread starts and is
        /// passed to BCrypt.
        /// </summary>
        private String saltFromServer;
        /// <summary>
        /// Stays Sex.UNDEFINED until a gender button or Init sets it, and UNDEFINED is never sent or stored.
        /// </summary>
        private Sex gender;
        /// <summary>
        /// Set only in SaveButtonPressed, and the success callback in SendProfileUpdateRequest
        /// writes through it, so a save has to start there.
        /// </summary>
        JalvariaApplication application;
        PlayerProfile playerProfile;

        /// <summary>
        /// Snapshot of the inputs taken by SaveButtonPressed. SendProfileUpdateRequest may run
        /// frames later, after the salt round trip and hashing, and uses these values rather than
        /// rereading the fields. An empty string means not entered, and a null age means no age
        /// button was chosen.
        /// </summary>
        private String emailAddress;
        private String pw;
        private String uname;
        private String firstName;
        private String lastName;
        private String street;
        private String streetNumber;
        private String city;
        private String zipCode;
        private String country;
        private int? maxAge;
        private int? minAge;
        private static Logger logger = new Logger(typeof(ProfileScript));

        private void OnEnable()
        {
            // Runs each time the panel is shown, so unsaved edits are replaced by the cached
            // values.
            Init();
        }

        /// <summary>
        /// Called by the gender buttons and by Init; this method sets only MALE or FEMALE, never
        /// UNDEFINED.
        /// </summary>
        public void SetIsMale(Boolean isMale)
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

        void Awake()
        {
            // Unity runs Awake before OnEnable, so the collection is found before Init first uses
            // it.
            ageButtonsCollection = GetComponentInChildren<AgeButtonsCollection>();
        }

        void DisplayErrorMessage(string textID)
        {
            // If the lookup gives an empty string, the ID itself is shown instead, such as
            // emailNotValid, so an error never appears blank.
            string errorMessage = TextUtils.LoadStringFromId(textID);
            logger.Debug("Error message: " + errorMessage);
            if (errorMessage.Length > 0)
            {
                errorText.GetComponent<Text>().text = errorMessage;
            }
            else
            {
                errorText.GetComponent<Text>().text = textID;
            }

        }
        public void SaveButtonPressed()
        {
            GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");
            canvasManager.GetComponent<SoundSystem>().PlaySoundEffect("button");
            // Clears any error left from an earlier attempt.
            errorText.GetComponent<Text>().text = string.Empty;

            // Every input except the password has leading and trailing spaces removed, and the
            // email is also lowercased, both for comparing and for sending. The password is kept
            // exactly as typed.
            emailAddress = emailField.text.Trim().ToLower();
            pw = passwordField.text;
            uname = userNameField.text.Trim();
            firstName = firstNameField.text.Trim();
            lastName = lastNameField.text.Trim();
            street = streetField.text.Trim();
            streetNumber = streetNumberField.text.Trim();
            city = cityField.text.Trim();
            zipCode = zipCodeField.text.Trim();
            country = countryField.text.Trim();
            maxAge = ageButtonsCollection.GetMaxAge();
            minAge = ageButtonsCollection.GetMinAge();
            // application and playerProfile are refreshed here, and the request callbacks read
            // them later.
            application = ApplicationHandler.GetJalvariaApplication();
            playerProfile = application.playerProfile;

            // The nested checks stop at the first difference, log which input differs and leave
            // somethingWasChanged true, and any typed password counts as a change. For optional
            // text, an empty input matches a stored null, because && binds before || and each test
            // reads as equal, or stored null and input empty. For example, a blank first name on a
            // profile that never had one is no change.
            bool somethingWasChanged = true;
            if (string.Equals(emailAddress, application.player.emailAddress))
            {
                if (string.Equals(uname, application.player.uname))
                {
                    if (pw.Length <= 0)
                    {
                        if (string.Equals(firstName, application.playerProfile.firstName) || application.playerProfile.firstName == null && firstName.Length == 0)
                        {
                            if (string.Equals(lastName, application.playerProfile.lastName) || application.playerProfile.lastName == null && lastName.Length == 0)
                            {
                                if (string.Equals(street, application.playerProfile.street) || application.playerProfile.street == null && street.Length == 0)
                                {
                                    if (string.Equals(streetNumber, application.playerProfile.number) || application.playerProfile.number == null && streetNumber.Length == 0)
                                    {
                                        if (string.Equals(city, application.playerProfile.city) || application.playerProfile.city == null && city.Length == 0)
                                        {
                                            if (string.Equals(zipCode, application.playerProfile.zipCode) || application.playerProfile.zipCode == null && zipCode.Length == 0)
                                            {
                                                if (string.Equals(country, application.playerProfile.country) || application.playerProfile.country == null && country.Length == 0)
                                                {
                                                    //inputs are same inputs as stored
                                                    if (minAge == playerProfile.minAge && minAge != null || minAge == null)
                                                    {
                                                        // A stored null gender matches UNDEFINED, meaning no
                                                        // button was chosen.
                                                        if (Sex.Equals(gender, application.playerProfile.gender) || application.playerProfile.gender == null && gender == Sex.UNDEFINED)
                                                        {
                                                            // Nothing differs, so the panel closes with no
                                                            // validation and no request.
                                                            CanvasManager.ReturnToStandardUI();
                                                            somethingWasChanged = false;
                                                        }
                                                        else
                                                        {
                                                            logger.Debug("gender was changed");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        logger.Debug("minAge was changed");
                                                    }
                                                }
                                                else
                                                {
                                                    logger.Debug("country was changed");
                                                }
                                            }
                                            else
                                            {
                                                logger.Debug("zipCode was changed");
                                            }
                                        }
                                        else
                                        {
                                            logger.Debug("city was changed");

                                        }
                                    }
                                    else
                                    {
                                        logger.Debug("streetNumber was changed");
                                    }
                                }
                                else
                                {
                                    logger.Debug("street was changed");
                                }
                            }
                            else
                            {
                                logger.Debug("lastName was changed");
                            }
                        }
                        else
                        {
                            logger.Debug("First name was changed");
                        }
                    }
                    else
                    {
                        logger.Debug("Password was changed");
                    }
                }
                else
                {
                    logger.Debug("Username was changed");
                }
            }
            else
            {
                logger.Debug("Email was changed");
            }


            // Email and username must always pass validation, while the password and the optional
            // profile fields are checked only when non-empty, since empty ones are left out of the
            // request. The first failure shows its message and stops the save before any dialogue
            // or request.
            if (somethingWasChanged)
            {
                logger.Debug("Something was changed");
                if (!ValidationUtil.IsEmailValid(emailAddress))
                {
                    DisplayErrorMessage("emailNotValid");
                    return;
                }

                if (pw.Length > 0 && !ValidationUtil.IsPasswordValid(pw))
                {
                    DisplayErrorMessage("passwordNotValid");
                    return;
                }

                if (!ValidationUtil.IsUsernameValid(uname))
                {
                    DisplayErrorMessage("usernameNotValid");
                    return;
                }

                if (firstName.Length > 0 && !ValidationUtil.IsFirstNameValid(firstName))
                {
                    DisplayErrorMessage("firstNameNotValid");
                    return;
                }

                if (lastName.Length > 0 && !ValidationUtil.IsLastNameValid(lastName))
                {
                    DisplayErrorMessage("lastNameNotValid");
                    return;
                }

                if (street.Length > 0 && !ValidationUtil.IsStreetValid(street))
                {
                    DisplayErrorMessage("streetNotValid");
                    return;
                }
                if (streetNumber.Length > 0 && !ValidationUtil.IsStreetNumberValid(streetNumber))
                {
                    DisplayErrorMessage("streetNumberNotValid");
                    return;
                }
                if (zipCode.Length > 0 && !ValidationUtil.IsZipCodeValid(zipCode))
                {
                    DisplayErrorMessage("zipCodeNotValid");
                    return;
                }
                if (city.Length > 0 && !ValidationUtil.IsCityValid(city))
                {
                    DisplayErrorMessage("cityNotValid");
                    return;
                }
                if (country.Length > 0 && !ValidationUtil.IsCountryValid(country))
                {
                    DisplayErrorMessage("countryNotValid");
                    return;
                }
                // Shown before either branch and hidden later by the callbacks of the salt or
                // update request.
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);

                // A password longer than five characters goes through salt and hashing; otherwise
                // hashed is cleared so no password is sent. For example, an empty field has length
                // 0, takes the else branch and sends a null hashed password.
                if (pw.Length > 5)
                {
                    GetSalt();
                }
                else
                {
                    hashed = null;
                    SendProfileUpdateRequest();
                }
            }
        }

        void Update()
        {
            // Hashing runs on a worker thread that only sets isFinished. Polling it here sends the
            // request, and runs its UI callbacks, on Unity's main thread, one frame or more after
            // hashing ends.
            if (isFinished)
            {
                SendProfileUpdateRequest();
                isFinished = false;
            }
        }


        /// <summary>
        /// The object parameter lets this method serve as a parameterized thread start, and GetSalt
        /// passes the password string. It hashes with saltFromServer rather than a fresh salt, so
        /// the result depends only on the password and that salt.
        /// </summary>
        public void EncryptPassword(object pw)
        {
            hashed = BCrypt.Net.BCrypt.HashPassword((string)pw, saltFromServer);
            isFinished = true;

        }

        public void SendProfileUpdateRequest()
        {

            // Optional fields are assigned only when non-empty, gender only when not UNDEFINED and
            // ages only when chosen. Any field not assigned keeps the action's default.
            ProfileUpdateRequest request = new ProfileUpdateRequest();
            ProfileUpdateAction action = new ProfileUpdateAction();

            action.birthday = null;
            action.emailAddress = emailAddress;
            action.uname = uname;

            if (firstName.Length > 0)
            {
                action.firstName = firstName;
            }
            if (lastName.Length > 0)
            {
                action.lastName = lastName;
            }
            if (street.Length > 0)
            {
                action.street = street;
            }
            if (streetNumber.Length > 0)
            {
                action.number = streetNumber;
            }
            if (zipCode.Length > 0)
            {
                action.zipCode = zipCode;
            }
            if (city.Length > 0)
            {
                action.city = city;
            }
            if (country.Length > 0)
            {
                action.country = country;
            }
            if (gender != Sex.UNDEFINED)
            {
                action.gender = gender;
            }
            if (maxAge != null)
            {
                action.maxAge = (int)maxAge;
            }
            if (minAge != null)
            {
                action.minAge = (int)minAge;
            }
            // Null when no password was entered.
            action.hashedPassword = hashed;
            request.action = action;

            // Fills the shared action fields after the profile values are set.
            ActionService.FillCommonFieldsInAction(action);
            ProfileUpdateTask profileUpdateTask = new ProfileUpdateTask(request);
            // Success and failure arrive as the two delegates, and neither one retries.
            NetworkService.ExecuteTask(profileUpdateTask, delegate (PlaySpResponse response)
            {
                // Copies the sent values into the cached application using the same rules as the
                // request, so a blank input leaves the cached value as it was. The whole
                // application is then saved to disk.
                application.player.emailAddress = emailAddress;
                application.player.uname = uname;

                if (firstName.Length > 0)
                {
                    application.playerProfile.firstName = firstName;
                }
                if (lastName.Length > 0)
                {
                    application.playerProfile.lastName = lastName;
                }
                if (street.Length > 0)
                {
                    application.playerProfile.street = street;
                }
                if (streetNumber.Length > 0)
                {
                    application.playerProfile.number = streetNumber;
                }
                if (zipCode.Length > 0)
                {
                    application.playerProfile.zipCode = zipCode;
                }
                if (city.Length > 0)
                {
                    application.playerProfile.city = city;
                }
                if (country.Length > 0)
                {
                    application.playerProfile.country = country;
                }
                if (gender != Sex.UNDEFINED)
                {
                    playerProfile.gender = gender;
                }
                if (maxAge != null)
                {
                    playerProfile.maxAge = (int)maxAge;
                }
                if (minAge != null)
                {
                    playerProfile.minAge = (int)minAge;
                }

                ApplicationHandler.SaveJalvariaApplicationToHardDisk();

                logger.Debug("success");
                // Both gender buttons become clickable again before the panel closes, and Init
                // disables the stored one the next time the panel opens.
                maleButton.interactable = true;
                femaleButton.interactable = true;
                DisplayFullscreenDialogues.HideFullScreenDialogue();
                CanvasManager.ReturnToStandardUI();
            }, delegate (RestExceptionResponseBody restExceptionResponseBody)
            {
                DisplayFullscreenDialogues.HideFullScreenDialogue();
                logger.Error("Error reason: " + restExceptionResponseBody.reason);
                // Known reasons show a message in errorText while the panel stays open; any other
                // reason only closes the loading dialogue.
                switch (restExceptionResponseBody.reason)
                {
                    case RestExceptionReason.EMAIL_ALREADY_EXISTS:
                        DisplayErrorMessage("emailAlreadyTaken");
                        break;
                    case RestExceptionReason.SALT_NOT_MATCHING:
                        DisplayErrorMessage("somethingWentWrong");
                        break;
                    default:
                        DisplayFullscreenDialogues.HideFullScreenDialogue();
                        break;
                }
            });
        }

        /// <summary>
        /// Asks the server for the salt of the entered email. On success it stores the salt and
        /// starts a worker thread to hash pw. On failure it logs the reason, hides the loading
        /// dialogue and sets no error text, leaving the panel open.
        /// </summary>
        public void GetSalt()
        {
            SaltRequest request = new SaltRequest();
            SaltAction action = new SaltAction();
            request.action = action;

            ActionService.FillCommonFieldsInAction(action);
            action.email = emailAddress;

            SaltTask saltTask = new SaltTask(request);
            NetworkService.ExecuteTask(saltTask, delegate (SaltResponse saltResponse)
            {
                 saltFromServer = saltResponse.salt;
                 Thread encryptPasswordThread = new Thread(EncryptPassword);
                 encryptPasswordThread.Start(pw);
            }, delegate (RestExceptionResponseBody restExceptionResponseBody)
            {
                logger.Error("error " + restExceptionResponseBody.reason);
                DisplayFullscreenDialogues.HideFullScreenDialogue();

            });


        }

        /// <summary>
        /// Does nothing when there is no cached profile, so in that case the fields keep their
        /// earlier text.
        /// </summary>
        public void Init()
        {
            JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
            playerProfile = jalvariaApplication.playerProfile;

            if (jalvariaApplication.playerProfile != null)
            {
                if (jalvariaApplication.player.uname != null)
                {
                    userNameField.text = jalvariaApplication.player.uname;
                }
                else
                {
                    userNameField.text = string.Empty;
                }
                if (jalvariaApplication.player.emailAddress != null)
                {
                    emailField.text = jalvariaApplication.player.emailAddress;
                }
                else
                {
                    emailField.text = string.Empty;
                }

                // Always cleared, so an empty password field means keep the current password.
                passwordField.text = string.Empty;
                if (playerProfile.firstName != null)
                {
                    firstNameField.text = playerProfile.firstName;
                }
                else
                {
                    firstNameField.text = string.Empty;
                }
                if (playerProfile.lastName != null)
                {
                    lastNameField.text = playerProfile.lastName;
                }
                else
                {
                    lastNameField.text = string.Empty;
                }
                if (playerProfile.street != null)
                {
                    streetField.text = playerProfile.street;
                }
                else
                {
                    streetField.text = string.Empty;
                }
                if (playerProfile.number != null)
                {
                    streetNumberField.text = playerProfile.number;
                }
                else
                {
                    streetNumberField.text = string.Empty;
                }
                if (playerProfile.zipCode != null)
                {
                    zipCodeField.text = playerProfile.zipCode;
                }
                else
                {
                    zipCodeField.text = string.Empty;
                }
                if (playerProfile.city != null)
                {
                    cityField.text = playerProfile.city;
                }
                else
                {
                    cityField.text = string.Empty;
                }
                if (playerProfile.country != null)
                {
                    countryField.text = playerProfile.country;
                }
                else
                {
                    countryField.text = string.Empty;
                }
                // The button of the stored gender is made non-interactable to mark it as chosen.
                // With no stored gender both buttons stay clickable and the gender field is left
                // as it was.
                if (playerProfile.gender == Sex.FEMALE)
                {
                    femaleButton.interactable = false;
                    maleButton.interactable = true;
                    SetIsMale(false);
                }
                else
                {
                    if (playerProfile.gender == Sex.MALE)
                    {
                        femaleButton.interactable = true;
                        maleButton.interactable = false;
                        SetIsMale(true);
                    }
                    else
                    {
                        femaleButton.interactable = true;
                        maleButton.interactable = true;
                    }
                }

                // Only a stored minAge above 10 selects an age category; for example, 10 or 0
                // clears the selection.
                if (playerProfile.minAge > 10)
                {
                    ageButtonsCollection.SetAgeCategory(playerProfile.minAge);
                }
                else
                {
                    ageButtonsCollection.ClearSelections();
                }
            }
        }

    }
}
