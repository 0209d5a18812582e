/*
 * Logs a player in with e-mail and password. The server-provided salt is combined with the
 * password using BCrypt, and only the resulting hash is sent. LoginButtonPressed validates the
 * input, shows the loading dialogue and calls GetSalt. Its success callback starts EncryptPassword
 * on a worker thread, which stores the hash and raises isFinished. Update, on the main thread,
 * sees the flag and calls SendLoginRequest, so the network and UI work does not run on the worker
 * thread. Each request callback hides the loading dialogue and either restores the standard UI or
 * writes an error message.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.Task;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.response;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.MainMenu;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.exception.rest.annotation;
using System.Threading;
using System.Collections.Generic;
using Assets.MeldeBex.Utils;

public class LoginScript : MonoBehaviour {
    private static Logger logger = new Logger(typeof(LoginScript));
    public InputField emailField;
    public InputField passwordField;
    public Text errorField;

    private string emailAddress;

    /// <summary>
    /// The raw password is kept here between the button press and the worker thread start, which
    /// receives it as the thread argument.
    /// </summary>
    private string pw;
    private string hashed;
    private string saltFromServer;

    /// <summary>
    /// Written by the hashing thread and read by Update on the main thread; volatile makes the
    /// write visible to the main thread.
    /// </summary>
    private volatile bool isFinished;

    public void LoginButtonPressed()
    {
        GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<SoundSystem>().PlaySoundEffect("button");
        // Trimmed and lower-cased once here; the same normalized address is used for the salt
        // request and the login request. The password is taken as typed.
        emailAddress = emailField.text.Trim().ToLower();
        pw = passwordField.text;

        if (!ValidationUtil.IsEmailValid(emailAddress))
        {
            logger.Debug("email not valid");
            errorField.GetComponent<Text>().text = TextUtils.LoadStringFromId("emailNotValid");
            return;
        }
        if (!ValidationUtil.IsPasswordValid(passwordField.GetComponent<InputField>().text))
        {
            logger.Debug("password not valid");
            errorField.GetComponent<Text>().text = TextUtils.LoadStringFromId("passwordNotValid");
            return;
        }
        DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);
        GetSalt();
    }

    void Update()
    {
        if (isFinished)
        {
            // Runs once per finished hash, because the flag is cleared right after the request is
            // started.
            SendLoginRequest();
            isFinished = false;
        }
    }

    public void EncryptPassword(object pw)
    {
        // Uses the server's salt instead of a fresh one, so the same password and salt always give
        // the same hash string for the server to compare. The parameter is object because
        // ParameterizedThreadStart requires it.
        hashed = BCrypt.Net.BCrypt.HashPassword((string)pw, saltFromServer);
        isFinished = true;
    }

    public void SendLoginRequest()
    {
        LoginRequest request = new LoginRequest();
        LoginAction loginAction = new LoginAction();
        request.action = loginAction;
        loginAction.email = emailAddress;
        loginAction.hashedPassword = hashed;
        ActionService.FillCommonFieldsInAction(loginAction);
        LoginTask task = new LoginTask(request);
        NetworkService.ExecuteTask<StartResponse>(task, delegate (StartResponse startResponse)
        {
            logger.Debug("success");
            ApplicationHandler.HandleStartResponse(startResponse);
            DisplayFullscreenDialogues.HideFullScreenDialogue();
            CanvasManager.ReturnToStandardUI();
            GameObject.FindGameObjectWithTag("FullscreenDialogues").GetComponent<Assets.MeldeBex.PushNotification.AppDownloadPushNotificationListener>().CheckRewardsInStartCall();
            List<com.jalvaria.core.dto.app.WonPrize> wonPrizes = ApplicationHandler.GetJalvariaApplication().wonPrizes;
            // The won prizes are read from the application before the scenes are reloaded; the win
            // dialogue opens only when the list is non-empty.
            ReloadAppScript.ReloadTutorialAndCurrentSwipingScenes();
            if (wonPrizes != null && wonPrizes.Count != 0)
            {
                GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(FullScreenPanels.WinDialogue);
            }
            GameObject.FindGameObjectWithTag("ProfileButton").GetComponent<Assets.MeldeBex.GUI.UIElements.Portal.LoginProfileButtonHelper>().UpdateProfilePicture();
            GameObject.FindGameObjectWithTag("FullScreenCanvases").GetComponent<SoundSystem>().PlaySoundEffect("right_vs2");
            
        }, delegate (RestExceptionResponseBody restExceptionResponseBody)
        {
            logger.Debug("error " + restExceptionResponseBody.reason);
            DisplayFullscreenDialogues.HideFullScreenDialogue();
            // Every login failure, whatever its reason, shows the same authentication message.
            errorField.GetComponent<Text>().text = TextUtils.LoadStringFromId("AuthenticationText");
        });
    }

    public void GetSalt()
    {
        SaltRequest request = new SaltRequest();
        SaltAction saltAction = new SaltAction();
        request.action = saltAction;
        ActionService.FillCommonFieldsInAction(saltAction);
        saltAction.email = emailAddress;

        SaltTask task = new SaltTask(request);
        NetworkService.ExecuteTask<SaltResponse>(task, delegate (SaltResponse saltResponse)
        {
            // The salt is stored before the thread starts, because EncryptPassword reads it from
            // the field.
            saltFromServer = saltResponse.salt;
            //Starts the encryption in a worker thread, because it's pretty slow
            Thread encryptThread = new Thread(new ParameterizedThreadStart(EncryptPassword));
            encryptThread.Start(pw);

        }, delegate (RestExceptionResponseBody restExceptionResponseBody)
        {
            logger.Error("error " + restExceptionResponseBody.reason);
            // Only an AUTHENTICATION reason gets the wrong-credentials text; any other reason gets
            // the general failure text. The loading dialogue is hidden in both cases.
            if (restExceptionResponseBody.reason == RestExceptionReason.AUTHENTICATION)
            {
                errorField.GetComponent<Text>().text = TextUtils.LoadStringFromId("usernameOrPswWrong");
            }
            else
            {
                errorField.GetComponent<Text>().text = TextUtils.LoadStringFromId("loginFailed");
            }
            DisplayFullscreenDialogues.HideFullScreenDialogue();
        });
    }
}
