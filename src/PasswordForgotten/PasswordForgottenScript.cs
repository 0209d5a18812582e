/*
 * Sends a password-reset request for an entered e-mail address. On success it returns to the
 * standard UI and shows the password-recovered dialogue; on failure it maps known server reasons
 * to messages in the error text.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Task;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.dto.app.request;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using com.jalvaria.core.exception.rest.annotation;
using Assets.MeldeBex.Utils;

namespace PasswordForgotten
{
    public class PasswordForgottenScript : MonoBehaviour
    {
        private static Logger logger = new Logger(typeof(PasswordForgottenScript));

        public TabBarController tabBarController;
        public GameObject loginDialog;
        public InputField emailForPasswordForgotten;
        public Text errorText;
        
        /// <summary>
        /// Falls back to showing the id itself, for example "playerNotFound", when the text lookup
        /// returns an empty string.
        /// </summary>
        private void DisplayErrorMessage(string textID)
        {
            string errorMessage = TextUtils.LoadStringFromId(textID);
            if (errorMessage.Length != 0)
            {
                errorText.GetComponent<Text>().text = errorMessage;
            }
            else
            {
                errorText.GetComponent<Text>().text = textID;
            }
        }

        public void OkButtonPressed()
        {
            // Cleared first, so a failure with an unhandled reason leaves the field empty instead
            // of showing an older message.
            errorText.text = string.Empty;
            string emailAddress = emailForPasswordForgotten.text.Trim().ToLower();
            // The empty check runs before IsEmailValid, so a blank field goes straight to the
            // invalid-e-mail message.
            if (emailAddress.Length > 0 && ValidationUtil.IsEmailValid(emailAddress))
            {
                DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);
                PasswordForgotRequest request = new PasswordForgotRequest();
                PasswordForgotAction action = new PasswordForgotAction();
                action.email = emailAddress;
                request.action = action;
                ActionService.FillCommonFieldsInAction(action);

                PasswordForgotTask task = new PasswordForgotTask(request);
                NetworkService.ExecuteTask<PlaySpResponse>(task, delegate (PlaySpResponse response)
                {
                    DisplayFullscreenDialogues.HideFullScreenDialogue();
                    // Switches to the StandardUI object before showing the dialogue, so the
                    // recovered dialogue appears over the standard UI and not over this form.
                    GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(GameObject.FindGameObjectWithTag("StandardUI"));
                    DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.PasswordRecoveredDialogue);
                },
                delegate (RestExceptionResponseBody restExceptionResponseBody)
                {
                    // Only PLAYER_NOT_FOUND and SOCIAL_PASSWORD_RECOVER set a message; any other
                    // reason is only logged, and the loading dialogue is hidden either way.
                    switch (restExceptionResponseBody.reason)
                    {
                        case RestExceptionReason.PLAYER_NOT_FOUND:
                            DisplayErrorMessage("playerNotFound");
                            break;
                        case RestExceptionReason.SOCIAL_PASSWORD_RECOVER:
                            DisplayErrorMessage("socialPasswordRecover");
                            break;
                    }
                    logger.Debug("error " + restExceptionResponseBody.reason);
                    DisplayFullscreenDialogues.HideFullScreenDialogue();
                });
                // Returns so the invalid-e-mail message below is written only for empty or invalid
                // input.
                return;
            }
            DisplayErrorMessage("emailNotValid");
        }
    }
}
