/*
 * Shows reward dialogs one after another, either when the push message APP_DOWNLOAD_REWARD arrives
 * or after CheckRewardsInStartCall scans the application's stored rewards. The scan sets three
 * flags. DisplayDialog shows the dialog for the first flag that is set, in a fixed order. Each
 * dialog's OK action hides it, clears its own flag and calls DisplayDialog again, so the dialogs
 * chain until no flag is left and the rewards list is emptied. Start registers this component with
 * the PushNotificationReceiver on the object tagged ImmortalMonobehaviour.
 */
using UnityEngine;
using Assets.MeldeBex.MainMenu;
using com.jalvaria.core.entities.item;
using com.jalvaria.core.dto.app.action;
using UnityEngine.UI;
using Assets.MeldeBex.Request;
using com.jalvaria.core.dto.app.response;
using Assets.MeldeBex.Utils;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.MainMenu.SplashScreen;
using Assets.MeldeBex.Application;

namespace Assets.MeldeBex.PushNotification {
	class AppDownloadPushNotificationListener : MonoBehaviour, AbstractPushNotificationListener {

		/// <summary>
		/// Set only by CheckRewardsInStartCall and cleared by the matching dialog's OK action.
		/// DisplayDialog checks them in this order: ported account, extra download, gift.
		/// </summary>
		private bool jalvaria2GiftFound;
		private bool giftFound;
		private bool extraDownloadedFound;

		private readonly static Logger logger = new Logger (typeof(AppDownloadPushNotificationListener));

		void Start () {
			GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<PushNotificationReceiver>().RegisterListener(this);
		}

		public void MessageReceived (string lastMessage) {
			string pushDownloadFor = "APP_DOWNLOAD_REWARD";
			// Only an exact, case-sensitive match opens the thanks dialog; any other message is
			// ignored.
			if (lastMessage.Equals (pushDownloadFor)) {
				DisplayThanksDialogue ();
			}

		}

		private void DisplayThanksDialogue() {
			AppDownloadPushNotificationListener.logger.Debug("ThanksDownloadPopupDialogue");
			DisplayFullscreenDialogues.ShowFullScreenDialogue (FullScreenPanels.ThanksDownloadPopupDialogue);
			// Runs on OK. The flag is cleared before DisplayDialog so the same dialog is not shown
			// again; DisplayDialog then shows the next pending dialog or drops the rewards.
			UnityEngine.Events.UnityAction displayDialog = () => {
				DisplayFullscreenDialogues.HideFullScreenDialogue();
				this.extraDownloadedFound = false;
				DisplayDialog();
			};
			DisplayFullscreenDialogues.AddOkButtonAction(displayDialog);
		}

		private void DisplayTicketGiftedDialogue() {
			AppDownloadPushNotificationListener.logger.Debug("TicketGiftedDialogue");
			DisplayFullscreenDialogues.ShowFullScreenDialogue (FullScreenPanels.TicketGiftedDialogue);
			UnityEngine.Events.UnityAction displayDialog = () => {
				DisplayFullscreenDialogues.HideFullScreenDialogue();
				this.giftFound = false;
				DisplayDialog();
			};
			DisplayFullscreenDialogues.AddOkButtonAction(displayDialog);
		}

		private void DisplayPortedAccountDialogue() {
			AppDownloadPushNotificationListener.logger.Debug("PortedAccountDialogue");
			DisplayFullscreenDialogues.ShowFullScreenDialogue (FullScreenPanels.PortedAccountDialogue);
			UnityEngine.Events.UnityAction displayDialog = () => {
				DisplayFullscreenDialogues.HideFullScreenDialogue();
				this.jalvaria2GiftFound = false;
				DisplayDialog();
			};
			DisplayFullscreenDialogues.AddOkButtonAction(displayDialog);
		}
		
		public void CheckRewardsInStartCall(){
			AppDownloadPushNotificationListener.logger.Debug("CheckRewardsInStartCall");
			Application.JalvariaApplication application = ApplicationHandler.GetJalvariaApplication ();
			// A null or empty list leaves the flags alone and shows nothing; the list is not reset
			// either.
			if (application.rewards != null && application.rewards.Count != 0) {
				AppDownloadPushNotificationListener.logger.Debug("application.rewards != null");
				for (int i = 0; i < application.rewards.Count; i++) {
					Item item = application.rewards[i];
					if (item.reason != null)
					{
						// EXTRA_DOWNLOADED and GIFT count only for Ticket items, while
						// JALVARIA2_GIFT counts for any item, and other reasons are ignored. For
						// example, a Ticket with GIFT plus a non-ticket item with EXTRA_DOWNLOADED
						// sets only giftFound.
						switch(item.reason.Value) {
							case ItemReason.EXTRA_DOWNLOADED: {
								if (item is Ticket) {
									this.extraDownloadedFound = true;
								}
							}
							break;
							case ItemReason.GIFT: {
								if (item is Ticket) {
									this.giftFound = true;
								}
							}
							break;
							case ItemReason.JALVARIA2_GIFT: {
								this.jalvaria2GiftFound= true;
							}
							break;
						}
					}
				}
				// Called once after the whole scan, so several matching rewards of one kind give a
				// single dialog.
				DisplayDialog();
			}
		}

		private void DisplayDialog() {
			if (this.jalvaria2GiftFound) {
				DisplayPortedAccountDialogue();
			} else if (this.extraDownloadedFound) {
				DisplayThanksDialogue();
			} else if (this.giftFound) {
				DisplayTicketGiftedDialogue();
			} else {
				// Reached once no flag is set, either after the last OK or when the scan matched
				// nothing. The handled rewards are dropped by replacing the list.
				ApplicationHandler.GetJalvariaApplication().rewards = new List<Item>();
			}
		}

		public void ReadyToListenForPushNotifications()
		{
		}
	}
}
