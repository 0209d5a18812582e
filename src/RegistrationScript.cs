/*
 * Registers a new account from three input fields. RegisterButtonPressed normalizes and validates
 * the input, shows a loading dialogue and hashes the password with BCrypt on a worker thread. That
 * thread only stores the hash and sets the volatile isFinished flag. Update, on Unity's main
 * thread, sees the flag and sends the register request, since Unity objects may only be used from
 * the main thread. On success it applies the start response, tracks an Adjust event and moves the
 * UI to the profile. On failure it shows a message chosen by the reason.
 */
using UnityEngine;
using BCrypt.Net;
using System.Threading;
using com.adjust.sdk;
using Assets.MeldeBex.Application;
using com.jalvaria.core.dto.app.response;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Utils;
using com.jalvaria.core.exception.rest.annotation;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.action;
using Assets.MeldeBex.MainMenu;

public class RegistrationScript : MonoBehaviour {

	public GameObject userNameField;
	public GameObject emailField;
	public GameObject passwordField;

	public GameObject errorField;

	private string emailAddress;
	private string userName;
	private string pw;

	private string hashed;

	/// <summary>
	/// volatile makes the worker's write visible to Update. hashed is written before the flag, so
	/// it is set by the time the flag reads true.
	/// </summary>
	private volatile bool isFinished = false;

	private static Logger logger = new Logger(typeof(RegistrationScript));
	public void RegisterButtonPressed() {
		// The email is trimmed and lowercased and the username only trimmed. The password is used
		// exactly as typed.
		emailAddress = emailField.GetComponent<UnityEngine.UI.InputField>().text.Trim().ToLower();
		userName = userNameField.GetComponent<UnityEngine.UI.InputField>().text.Trim();
		pw = passwordField.GetComponent<UnityEngine.UI.InputField>().text;
		// validate input
		if (!ValidationUtil.IsEmailValid(emailAddress)) {
			logger.Debug("email not valid");
			errorField.GetComponent<UnityEngine.UI.Text>().text = Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("emailNotValid");
			return;
		} else if (!ValidationUtil.IsPasswordValid(passwordField.GetComponent<UnityEngine.UI.InputField>().text)) {
			logger.Debug("password not valid");
			errorField.GetComponent<UnityEngine.UI.Text>().text = Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("passwordNotValid");
			return;
		} else if (!ValidationUtil.IsUsernameValid(userName)) {
			logger.Debug("username not valid");
			errorField.GetComponent<UnityEngine.UI.Text>().text = Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("usernameNotValid");
			return;
		}
		// The loading dialogue stays up until one of the response callbacks hides it.
		DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);
		Thread t = new Thread(new ParameterizedThreadStart(EncryptPassword));
		t.Start(pw);
	}

	void Update () {
		if (isFinished) {
			SendRegisterRequest();
			// The flag is cleared after sending, so each finished hash leads to exactly one
			// request.
			isFinished = false;
		}
	}

	//Encrypt the password. Should be done in a thread to avoid latencies
	public void EncryptPassword(System.Object pw) {
		// Runs on the worker thread and touches no Unity objects, only the two fields read later
		// by the main thread.
		hashed = BCrypt.Net.BCrypt.HashString((string)pw);
		isFinished = true;
	}

	public void SendRegisterRequest() {
		logger.Debug("finished hashing");
		RegisterRequest request = new RegisterRequest();
		RegisterAction action = new RegisterAction ();
		action.emailAddress = emailAddress;
		action.uname = userName;
		action.hashedPassword = hashed;
		request.action = action;
		// syncTimestamp comes from the stored application state and is set before the common
		// fields are filled in.
		action.syncTimestamp = ApplicationHandler.GetJalvariaApplication().syncTimeStamp;
		ActionService.FillCommonFieldsInAction(action);
		RegisterTask task = new RegisterTask(request);
		NetworkService.ExecuteTask<StartResponse>(
			task, 
			(startResponse) => {				
			logger.Debug("success");
			AdjustEvent adjustEvent = new AdjustEvent(Config.androidAppRegisterEventToken);
			Adjust.trackEvent(adjustEvent);
			ApplicationHandler.HandleStartResponse(startResponse);
			CanvasManager.ReturnToStandardUI();
			GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<CanvasManager>().changeUIPanel(FullScreenPanels.Profile);
			DisplayFullscreenDialogues.HideFullScreenDialogue();
			GameObject.FindGameObjectWithTag("FullscreenDialogues").GetComponent<Assets.MeldeBex.PushNotification.AppDownloadPushNotificationListener>().CheckRewardsInStartCall();
			GameObject lpbGO = GameObject.FindGameObjectWithTag("ProfileButton");
			// The profile button may not be present in the current UI, so its picture is refreshed
			// only when found.
			if(lpbGO!=null){
				lpbGO.GetComponent<Assets.MeldeBex.GUI.UIElements.Portal.LoginProfileButtonHelper>().UpdateProfilePicture();
			}
			GameObject.FindGameObjectWithTag("ScrollingManager").GetComponent<ScrollingManager>().LoadScene();
		}, 
			(restExceptionResponseBody) => {
			logger.Error("error " + restExceptionResponseBody.reason);
			// Existing email and existing username each get their own message, and any other
			// reason gets a generic failure text.
			switch(restExceptionResponseBody.reason) {
			case RestExceptionReason.EMAIL_ALREADY_EXISTS:
				errorField.GetComponent<UnityEngine.UI.Text>().text = Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("emailAlreadyTaken");
				break;
			case RestExceptionReason.USER_ALREADY_EXISTS:
				errorField.GetComponent<UnityEngine.UI.Text>().text = Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("usernameAlreadyTaken");
				break;
			default:
				errorField.GetComponent<UnityEngine.UI.Text>().text =  Assets.MeldeBex.Utils.TextUtils.LoadStringFromId("registrationFailed");
				break;
			}
			DisplayFullscreenDialogues.HideFullScreenDialogue();
		});
	}
}
