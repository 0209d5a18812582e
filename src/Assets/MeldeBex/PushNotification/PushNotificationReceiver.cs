/*
 * Holds the components waiting for push notifications and sends the device's registration id to
 * the game server. Initialize wraps the id in a PushIdTask. Its response callback stores the id
 * and the current VersionCode header in the application, saves the application to disk, and then
 * tells every registered listener it may start listening. PushNotificationCallBack does not pass
 * incoming messages to the listeners; it only logs them and triggers PerformStartCall on the
 * ImmortalMonoBehaviour.
 */
using UnityEngine;
using com.jalvaria.core.dto.app.action;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Services;
using Assets.MeldeBex.Request;
using Assets.MeldeBex.Utils;
using System.Collections.Generic;
using com.jalvaria.core.dto.app.response;
using Assets.MeldeBex.Application;

namespace Assets.MeldeBex.PushNotification {
	class PushNotificationReceiver : MonoBehaviour {

		private int remoteNotificationCount;

		private readonly static Logger logger = new Logger (typeof(PushNotificationReceiver));

		/// <summary>
		/// Filled by RegisterListener, which AppDownloadPushNotificationListener calls in Start.
		/// Duplicates are kept, and Remove drops only the first match.
		/// </summary>
		List<AbstractPushNotificationListener> pushNotificationListeners = new List<AbstractPushNotificationListener>();

		internal void Initialize(string registrationId) {
			logger.Debug ("push notification: Initialize. registrationId: "+registrationId);
			com.jalvaria.core.dto.app.request.PushIdRequest request = new com.jalvaria.core.dto.app.request.PushIdRequest ();
			PushIdAction pushIdAction = new PushIdAction ();
			pushIdAction.pushId = registrationId;
			request.action = pushIdAction;
			ActionService.FillCommonFieldsInAction(pushIdAction);
			PushIdTask pushTask = new PushIdTask (request);
			// The id and version are stored only inside this callback. Storing VersionCode lets
			// CheckForPushId register again after the app version changes.
			NetworkService.ExecuteTask<PlaySpResponse>(pushTask, (PlaySpResponse response) => {
				logger.Debug("push notification: Send to registrationId our server");
				Application.JalvariaApplication application = ApplicationHandler.GetJalvariaApplication ();
				application.pushNotificationRegistrationId = registrationId;
				application.pushNotificationRegistrationVersionCode = Config.GetHeaders(false)["VersionCode"];
				ApplicationHandler.SaveJalvariaApplicationToHardDisk();
				// Listeners are notified only after the id is saved.
				StartPushNotificationReceiver();
			}, null);
		}

		internal void StartPushNotificationReceiver() {
			logger.Debug ("push notification: StartPushNotificationReceiver");

			foreach (AbstractPushNotificationListener p in pushNotificationListeners) {
				logger.Debug ("foreach(AbstractPushNotificationListener p in pushNotificationListeners)");
				p.ReadyToListenForPushNotifications();
			}
		}

		internal void RegisterListener(AbstractPushNotificationListener pushNotificationListener) {
			this.pushNotificationListeners.Add (pushNotificationListener);
		}

		internal void UnregisterListener(AbstractPushNotificationListener pushNotificationListener) {
			this.pushNotificationListeners.Remove (pushNotificationListener);
		}

		public void PushNotificationCallBack(string pushNotification){
			Debug.Log ("PushNotificationCallBack RECIEVED :" + pushNotification);
			//automatically validate messages
			GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<ImmortalMonoBehaviour>().PerformStartCall();
		}
	}
}
