/*
 * Shows and saves the player's app settings. OnEnable copies the stored AppSettings into four
 * switches and sets up a tutorial switch, whose row is hidden once the third shop tutorial is
 * finished. SaveButtonPressed compares the four switches with the stored settings. If they all
 * match, it only returns to the standard UI. Otherwise it shows a loading dialogue and sends a
 * settings update, storing and saving the new values only on success. The tutorial switch is not
 * part of the saved settings, and TutorialButtonPressed applies it at once.
 */
using Assets.MeldeBex.Application;
using com.jalvaria.core.dto.app;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;
using UnityEngine;
using UnityEngine.UI;
using Assets.MeldeBex.TutorialManager;

namespace Assets.MeldeBex.MainMenu.Settings
{

	public class SettingsScript : MonoBehaviour
	{
		public Button soundButton;
		public Button musicButton;
		public Button notificationsButton;
		public Button newsletterButton;
		public Button tutorialButton;
		public Text errorText;

		private string hashedPassword;
		private AppSettings appSettings;
		[SerializeField]
		private static Logger logger = new Logger(typeof(SettingsScript));
		void OnEnable()
		{
			JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
			appSettings = jalvariaApplication.appSettings;
			// With no stored settings the switches keep their defaults, and SaveButtonPressed
			// then sends them as they stand.
			if (appSettings != null)
			{
				soundButton.GetComponent<SwitchButtonController>().SetActive(appSettings.sounds);
				musicButton.GetComponent<SwitchButtonController>().SetActive(appSettings.music);
				notificationsButton.GetComponent<SwitchButtonController>().SetActive(appSettings.notifications);
				newsletterButton.GetComponent<SwitchButtonController>().SetActive(appSettings.newsletters);
				// The tutorial switch is on when Config does not hide the tutorial.
				tutorialButton.GetComponent<SwitchButtonController>().SetActive(!Config.HideTutorial());
				tutorialButton.transform.parent.gameObject.SetActive(!TutorialMaster.IsTutorialFinished(TutorialType.ShopTutorial3));
			}
		}

		/// <summary>
		/// Falls back to showing the id itself when the localized lookup returns an empty string.
		/// </summary>
		private void DisplayErrorMessage(string textID)
		{
			string errorMessage = TextUtils.LoadStringFromId(textID);
			if (errorMessage.Length != 0)
			{
				this.errorText.GetComponent<UnityEngine.UI.Text>().text = errorMessage;
			}
			else
			{
				this.errorText.GetComponent<UnityEngine.UI.Text>().text = textID;
			}
		}

		public void SaveButtonPressed()
		{          
			GameObject canvasManager = GameObject.FindGameObjectWithTag("CanvasManager");
			canvasManager.GetComponent<SoundSystem>().PlaySoundEffect("button");
			// With no stored settings the comparison is skipped and the save always goes to the
			// server. Only the four synced switches are compared, not the tutorial switch.
			if (appSettings != null && soundButton.GetComponent<SwitchButtonController>().IsButtonActive() == appSettings.sounds &&
				musicButton.GetComponent<SwitchButtonController>().IsButtonActive() == appSettings.music &&
				notificationsButton.GetComponent<SwitchButtonController>().IsButtonActive() == appSettings.notifications &&
				newsletterButton.GetComponent<SwitchButtonController>().IsButtonActive() == appSettings.newsletters)
			{
				logger.Debug("nothing changed!");
				CanvasManager.ReturnToStandardUI();
			}
			else
			{
				JalvariaApplication jalvariaApplication = ApplicationHandler.GetJalvariaApplication();
				// Clears any earlier message before a new request.
				errorText.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
				DisplayFullscreenDialogues.ShowFullScreenDialogue(FullScreenPanels.LoadingDialogue);
				SettingsUpdateRequest request = new SettingsUpdateRequest();
				SettingsUpdateAction action = new SettingsUpdateAction();
				// A fresh AppSettings is built instead of editing the stored one, so the stored
				// values stay the baseline for comparison until the server confirms.
				action.appSettings = new AppSettings();
				action.appSettings.sounds = soundButton.GetComponent<SwitchButtonController>().IsButtonActive();
				action.appSettings.music = musicButton.GetComponent<SwitchButtonController>().IsButtonActive();
				action.appSettings.notifications = notificationsButton.GetComponent<SwitchButtonController>().IsButtonActive();
				action.appSettings.newsletters = newsletterButton.GetComponent<SwitchButtonController>().IsButtonActive();
				request.action = action;
				ActionService.FillCommonFieldsInAction(action);
				SettingsUpdateTask task = new SettingsUpdateTask(request);
				NetworkService.ExecuteTask<PlaySpResponse>(
					task,
					(response) =>
					{
						logger.Debug("success");
						{
							DisplayFullscreenDialogues.HideFullScreenDialogue();
							CanvasManager.ReturnToStandardUI();
							// The settings as sent are stored, so toggles made while waiting
							// differ from them and go with the next Save.
							jalvariaApplication.appSettings = action.appSettings;
							ApplicationHandler.SaveJalvariaApplicationToHardDisk();
						}
					},
					(restExceptionResponseBody) =>
					{
						logger.Error("error " + restExceptionResponseBody.reason);
						DisplayFullscreenDialogues.HideFullScreenDialogue();
					});
			}
		}

		public void PlayIntroVideo()
		{
			GameObject.FindGameObjectWithTag("ScrollingManager").GetComponent<ScrollingManager>().PlayIntroVideo();
		}

		public void TutorialButtonPressed(){
			tutorialButton.GetComponent<SwitchButtonController>().Clicked();
			// Clicked has already flipped the switch, so its new state is read here. An active
			// switch means the tutorial is not disabled.
			TutorialMaster.SetTutorialDisabled(!tutorialButton.GetComponent<SwitchButtonController>().isButtonActive);
		}
	}

}
