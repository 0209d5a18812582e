/*
 * Signs a player in through Facebook and, when the game server has no account for that Facebook
 * identity, registers one from the Facebook profile. Start initializes the Facebook SDK.
 * LoginWithFacebook then either asks for read permissions, whose result goes to handleResult, or
 * goes straight to the Graph profile request. APICallback retries a failed profile request and
 * passes a good one to DoFacebookLogin, which sends a social login task. If the server answers
 * SOCIAL_ACCOUNT_NOT_EXISTING, DoFacebookRegister builds a registration draft; it is sent at once
 * when it has both e-mail and name, otherwise the register tab is opened and RegisterButtonClicked
 * completes the draft from the input fields.
 */
using UnityEngine;
using UnityEngine.UI;
using com.jalvaria.core.entities.principal.player;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Task;
using com.jalvaria.core.dto.app;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using com.jalvaria.core.exception.rest.annotation;
using System.Collections.Generic;
using Facebook.Unity;
using System;
using System.Globalization;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.RegistrationAndLogin
{
    /// <summary>
    /// The public UI references are dereferenced without null checks, so each must be assigned on
    /// the component before any login or registration path runs.
    /// </summary>
    class FacebookLoginRegisterScript : MonoBehaviour
    {
        /// <summary>
        /// Compared with case-sensitive Equals against the Graph "gender" value; "Male" or any
        /// other string leaves the gender UNDEFINED.
        /// </summary>
        private const string MALESTRING = "male";
        private const string FEMALESTRING = "female";

        private static Logger logger = new Logger(typeof(FacebookLoginRegisterScript));

        public Text errorText;
        public TabBarController tabBarController;
        public InputField userName;
        public InputField email;
        /// <summary>
        /// Registration draft shared between SwitchToRegisterTab, which is the only method that
        /// assigns it, and RegisterButtonClicked, which reads and sends it.
        /// </summary>
        private RegisterSocialAction registerSocialAction;

        /// <summary>
        /// Becomes true only when this component itself called FB.Init; if the SDK was already
        /// initialized elsewhere, Start just skips the call.
        /// </summary>
        private bool wasInitialized = false;

        /// <summary>
        /// Set when login is requested before the SDK is ready. Update clears it and calls
        /// LoginWithFacebook, which sets it again while FB.IsInitialized is false, so the request
        /// is retried once per frame until init completes.
        /// </summary>
        private bool registerClicked = false;

        /// <summary>
        /// Graph profile requests failed in a row; after three the player is told the login failed.
        /// </summary>
        private int failedGraphRequests = 0;

        void Start()
        {
            if (wasInitialized)
            {
                return;
            }
            if (!FB.IsInitialized)
            {
                CallFBInit();
                wasInitialized = true;
            }
        }

        void Update()
        {
            if (registerClicked)
            {
                registerClicked = false;
                LoginWithFacebook();
            }
        }

        public void LoginWithFacebook()
        {
            // Runs before the SDK check, so the flag is set even when the login itself is
            // deferred; an active object tagged ImmortalMonobehaviour with that component must
            // exist.
            GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<Request.ImmortalMonoBehaviour>().isNavigatingAway = true;
            if (FB.IsInitialized)
            {
                logger.Debug("LoginWithFacebook");
                // Check if the user already logged in with Facebook
                if (!FB.IsLoggedIn)
                {
                    LoginCalled();
                }
                else
                {
                    GetUserInformation();
                }
            }
            else
            {
                // Deferred rather than dropped; Update picks this up on the next frame.
                registerClicked = true;
            }
        }

        protected void CallFBInit()
        {
            logger.Debug("CallFBInit");
            // Readiness is never signalled through OnInitComplete, which only logs; the rest of
            // the class polls FB.IsInitialized instead.
            FB.Init(OnInitComplete, OnHideUnity);
        }

        protected void OnInitComplete()
        {
            logger.Debug("OnInitComplete");
        }

        protected void OnHideUnity(bool isGameShown)
        {
            logger.Debug("Is game showing? " + isGameShown);
        }

        /// <summary>
        /// Callback of LogInWithReadPermissions. Error, cancellation and an empty raw result are
        /// only logged and show nothing to the player; only a non-cancelled result with raw text
        /// continues to the profile request.
        /// </summary>
        protected void handleResult(IResult result)
        {
            if (result == null)
            {
                logger.Debug("result was null");
                return;
            }

            if (!string.IsNullOrEmpty(result.Error))
            {
                logger.Debug("error " + result.Error);
            }
            else if (!result.Cancelled && !string.IsNullOrEmpty(result.RawResult))
            {
                logger.Debug("success " + result.RawResult);
                GetUserInformation();
            }
            else
            {
                logger.Debug("empty response");
            }
        }

        protected void LoginCalled()
        {
            logger.Debug("LoginCalled");
            FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_birthday", "user_friends" }, handleResult);
        }

        protected void GetUserInformation()
        {
            logger.Debug("GetUserInformation");
            // Reset here so every new profile lookup gets its own full set of retries.
            failedGraphRequests = 0;
            // The requested fields are the keys later read from ResultDictionary by
            // DoFacebookLogin and DoFacebookRegister.
            FB.API("/me?fields=id,name,first_name,last_name,email,birthday,gender", Facebook.Unity.HttpMethod.GET, APICallback);
        }

        /// <summary>
        /// On a Graph error the same request is sent again with this callback, up to three tries;
        /// then the login failure is shown.
        /// </summary>
        protected void APICallback(IGraphResult graphresult)
        {
            logger.Debug("APICallback");
            if (graphresult.Error != null)
            {
                logger.Debug("error " + graphresult.Error);
                //If graph request fails we attempt it again.
                if (++failedGraphRequests < 3)
                {
                    // Re-sends the same request with the same callback, so each retry comes back
                    // through this method.
                    FB.API("/me?fields=id,name,first_name,last_name,email,birthday,gender", Facebook.Unity.HttpMethod.GET, APICallback);
                }
                else
                {
                    // Trace: the first error makes the counter 1 and the second makes it 2, and
                    // both retry; the third makes it 3 and lands here, so at most three requests
                    // are made in a row.
                    errorText.text = TextUtils.LoadStringFromId("LoginFailed");
                }
            }
            else
            {
                DoFacebookLogin(graphresult);
            }
        }

        private void DoFacebookLogin(IGraphResult graphresult)
        {
            LoginSocialAction loginSocialAction = new LoginSocialAction();
            // Takes the token of the session that the Facebook login just created; the server
            // receives it together with the Graph id.
            loginSocialAction.accessToken = AccessToken.CurrentAccessToken.TokenString;

            string id = null;
            Utilities.TryGetValue(graphresult.ResultDictionary, "id", out id);
            // A missing or empty id leaves uid unset instead of sending an empty value.
            if (!string.IsNullOrEmpty(id))
            {
                loginSocialAction.uid = id;
            }
            ActionService.FillCommonFieldsInAction(loginSocialAction);
            LoginSocialRequest request = new LoginSocialRequest();
            request.action = loginSocialAction;
            FacebookLoginTask task = new FacebookLoginTask(request);
            // On success the start response is applied before the dialogs are closed and the
            // standard UI is restored. The later lookups by tag need objects tagged
            // FullScreenCanvases, FullscreenDialogues, CanvasManager and ProfileButton.
            NetworkService.ExecuteTask<StartResponse>(task, delegate (StartResponse startResponse)
            {
                logger.Debug("facebook Login complete!");
                GameObject.FindGameObjectWithTag("FullScreenCanvases").GetComponent<SoundSystem>().PlaySoundEffect("right_vs2");
                ApplicationHandler.HandleStartResponse(startResponse);
                DisplayFullscreenDialogues.HideFullScreenDialogue();
                CanvasManager.ReturnToStandardUI();
                GameObject.FindGameObjectWithTag("FullscreenDialogues").GetComponent<Assets.MeldeBex.PushNotification.AppDownloadPushNotificationListener>().CheckRewardsInStartCall();
                List<WonPrize> wonPrizes = ApplicationHandler.GetJalvariaApplication().wonPrizes;
                // The win dialogue opens only when the start response left at least one won prize.
                if (wonPrizes != null && wonPrizes.Count != 0)
                {
                    GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(FullScreenPanels.WinDialogue);
                }
                GameObject.FindGameObjectWithTag("ProfileButton").GetComponent<Assets.MeldeBex.GUI.UIElements.Portal.LoginProfileButtonHelper>().UpdateProfilePicture();
            }, delegate (RestExceptionResponseBody restBody)
            {
                logger.Debug("RestException: " + restBody.reason);
                RestExceptionReason? restExceptionReason = restBody.reason;
                if (restExceptionReason != null)
                {
                    switch (restExceptionReason)
                    {
                        case RestExceptionReason.SOCIAL_ACCOUNT_NOT_EXISTING:
                            // Registration reuses the same Graph result, so no second profile
                            // request is made.
                            DoFacebookRegister(graphresult);
                            break;
                        default:
                            // Passing null clears any stored draft, so a later
                            // RegisterButtonClicked restarts the Facebook login instead of sending
                            // a registration.
                            SwitchToRegisterTab(null, false);
                            errorText.text = TextUtils.LoadStringFromId("LoginFailed");
                            break;
                    }
                }
                else
                {
                    SwitchToRegisterTab(null, false);
                    errorText.text = TextUtils.LoadStringFromId("LoginFailed");
                }
            });
        }

        private void DoFacebookRegister(IGraphResult graphresult)
        {
            // This local hides the field of the same name; the draft reaches the field only when
            // SwitchToRegisterTab is called.
            RegisterSocialAction registerSocialAction = new RegisterSocialAction();
            registerSocialAction.socialAccount = new com.jalvaria.core.entities.social.FacebookAccount();
            registerSocialAction.socialAccount.accessToken = AccessToken.CurrentAccessToken.TokenString;

            string id = null;
            Utilities.TryGetValue(graphresult.ResultDictionary, "id", out id);
            if (!string.IsNullOrEmpty(id))
            {
                registerSocialAction.socialAccount.uid = id;
            }

                string name = null;
                Utilities.TryGetValue(graphresult.ResultDictionary, "name", out name);
                if (!string.IsNullOrEmpty(name))
                {
                    // A name longer than ValidationUtil.MAX_USERNAME_LENGTH keeps only its first
                    // MAX_USERNAME_LENGTH characters; shorter names pass unchanged.
                    if (name.Length > ValidationUtil.MAX_USERNAME_LENGTH)
                    {
                        name = name.Substring(0, ValidationUtil.MAX_USERNAME_LENGTH);
                    }
                    registerSocialAction.uname = name;
                }
            
                string firstName = null;
                Utilities.TryGetValue(graphresult.ResultDictionary, "first_name", out firstName);
                if (!string.IsNullOrEmpty(firstName))
                {
                    registerSocialAction.firstName = firstName;
                }
                string lastName = null;
                Utilities.TryGetValue(graphresult.ResultDictionary, "last_name", out lastName);
                if (!string.IsNullOrEmpty(lastName))
                {
                    registerSocialAction.lastName = lastName;
                }
                string emailFromFacebook = null;
                Utilities.TryGetValue(graphresult.ResultDictionary, "email", out emailFromFacebook);
                if (!string.IsNullOrEmpty(emailFromFacebook))
                {
                    registerSocialAction.socialAccount.emailAddress = emailFromFacebook;
                }

                string birthday = null;
                Utilities.TryGetValue(graphresult.ResultDictionary, "birthday", out birthday);
                if (!string.IsNullOrEmpty(birthday))
                {
                    // Both formats are tried in order, and the second attempt always runs.
                    // "03/15/1990" parses in the first try to 15 March 1990; the "yyyy" try then
                    // fails and is logged, so that value stays. "1990" fails the first try and
                    // becomes 1 January 1990. "03/15" fails both and leaves birthday null.
                    DateTime? birthdayDate = null;
                    try
                    {
                        birthdayDate = DateTime.ParseExact(birthday, "MM/dd/yyyy",
                                               CultureInfo.InvariantCulture);
                        logger.Debug("birthdayDate day " + birthdayDate.Value.Day);
                        logger.Debug("birthdayDate month " + birthdayDate.Value.Month);
                        logger.Debug("birthdayDate year " + birthdayDate.Value.Year);
                    }
                    catch (FormatException e)
                    {
                        logger.Error(e.Message);
                    }
                    try
                    {
                        birthdayDate = DateTime.ParseExact(birthday, "yyyy",
                                               CultureInfo.InvariantCulture);
                        logger.Debug("birthdayDate day " + birthdayDate.Value.Day);
                        logger.Debug("birthdayDate month " + birthdayDate.Value.Month);
                        logger.Debug("birthdayDate year " + birthdayDate.Value.Year);
                    }
                    catch (FormatException e)
                    {
                        logger.Error(e.Message);
                    }
                    registerSocialAction.birthday = birthdayDate;
                }
                string genderString = null;
                Utilities.TryGetValue(graphresult.ResultDictionary, "gender", out genderString);
                // UNDEFINED is also the result when the gender field is absent.
                Sex gender = Sex.UNDEFINED;
                if (!string.IsNullOrEmpty(genderString))
                {
                    if (genderString.Equals(MALESTRING))
                    {
                        gender = Sex.MALE;
                    }
                    else if (genderString.Equals(FEMALESTRING))
                    {
                        gender = Sex.FEMALE;
                    }
                }
                registerSocialAction.gender = gender;
            // Sent directly only when both e-mail and user name came from Facebook. Otherwise the
            // register tab opens prefilled with the IncompleteDataError message, so the player can
            // supply the rest.
            if (!string.IsNullOrEmpty(registerSocialAction.socialAccount.emailAddress) && !string.IsNullOrEmpty(registerSocialAction.uname))
            {
                SendFacebookRegisterRequest(registerSocialAction);
            }
            else
            {
                SwitchToRegisterTab(registerSocialAction, true);
            }

        }

        private void SendFacebookRegisterRequest(RegisterSocialAction registerSocialAction)
        {
            // Common fields are filled here, not in the callers, so both the direct path and
            // RegisterButtonClicked get them just before sending.
            ActionService.FillCommonFieldsInAction(registerSocialAction);
            registerSocialAction.syncTimestamp = ApplicationHandler.GetJalvariaApplication().syncTimeStamp;

            RegisterSocialRequest request = new RegisterSocialRequest();
            request.action = registerSocialAction;
            FacebookRegisterTask task = new FacebookRegisterTask(request);
            NetworkService.ExecuteTask<StartResponse>(task, delegate (StartResponse startResponse)
            {
                logger.Debug("facebook Register complete!");
                ApplicationHandler.HandleStartResponse(startResponse);
                DisplayFullscreenDialogues.HideFullScreenDialogue();
                CanvasManager.ReturnToStandardUI();
                GameObject.FindGameObjectWithTag("ProfileButton").GetComponent<Assets.MeldeBex.GUI.UIElements.Portal.LoginProfileButtonHelper>().UpdateProfilePicture();
            }, delegate (RestExceptionResponseBody restBody)
            {
                // On failure the draft is stored again with incomplete set to false, so the player
                // can correct the fields and resend the same draft. The register tab is opened
                // before the specific message is written.
                DisplayFullscreenDialogues.HideFullScreenDialogue();
                SwitchToRegisterTab(registerSocialAction, false);
                logger.Debug("RestException: " + restBody.reason);
                RestExceptionReason? restExceptionReason = restBody.reason;
                if(restExceptionReason != null)
                {
                    switch (restExceptionReason)
                    {
                        // An e-mail already in use gets its own message; every other reason, and a
                        // missing reason, gets the generic registration failure.
                        case RestExceptionReason.EMAIL_ALREADY_EXISTS:
                            errorText.text = TextUtils.LoadStringFromId("emailAlreadyTaken");
                            break;
                        default:
                            errorText.text = TextUtils.LoadStringFromId("registrationFailed");
                            break;
                    }
                }
                else
                {
                    errorText.text = TextUtils.LoadStringFromId("registrationFailed");
                }
            });
        }

        private void SwitchToRegisterTab(RegisterSocialAction registerSocialAction, bool incomplete)
        {
            // Index 2 of otherContent is taken as the register content, so the list needs at least
            // three entries. The tab is changed only when it is not already showing.
            if (tabBarController.activeContent != tabBarController.otherContent[2])
            {
                tabBarController.changeToContent(tabBarController.otherContent[2]);
            }
            if (registerSocialAction != null)
            {
                userName.text = registerSocialAction.uname;
                // The e-mail field is overwritten only when the draft has an address, so an
                // address the player already typed is kept otherwise.
                if (!string.IsNullOrEmpty(registerSocialAction.socialAccount.emailAddress))
                {
                    email.text = registerSocialAction.socialAccount.emailAddress;
                }
            }
            if (incomplete)
            {
                errorText.text = TextUtils.LoadStringFromId("IncompleteDataError");
            }
            // Stores the draft, or clears it when null is passed.
            this.registerSocialAction = registerSocialAction;
        }

        /// <summary>
        /// Uses the stored action from SwitchToRegisterTab; after a plain login failure there is
        /// none, and the sign-in starts again instead.
        /// </summary>
        public void RegisterButtonClicked()
        {
            // Both inputs are validated before the draft check, so even the restart path needs a
            // valid e-mail and user name.
            string emailText = email.text;
            if (!ValidationUtil.IsEmailValid(emailText))
            {
                logger.Debug("email not valid");
                errorText.text = TextUtils.LoadStringFromId("emailNotValid");
                return;
            }
            string userNameText = userName.text;
            if (!ValidationUtil.IsUsernameValid(userNameText))
            {
                logger.Debug("username not valid");
                errorText.text = TextUtils.LoadStringFromId("usernameNotValid");
                return;
            }
            if (registerSocialAction == null)
            {
                LoginWithFacebook();
                return;
            }
            // Typed values replace whatever came from Facebook before the draft is sent.
            registerSocialAction.socialAccount.emailAddress = emailText;
            registerSocialAction.uname = userNameText;

            SendFacebookRegisterRequest(registerSocialAction);
        }
    }
}
