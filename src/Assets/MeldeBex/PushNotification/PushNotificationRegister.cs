/*
 * Decides whether the device needs a new push id. That is the case when no id is stored or the
 * stored VersionCode differs from the current header. Then it calls getPushId on the current
 * Android activity through JNI; otherwise it starts the receiver directly. RegisterCallBack
 * receives an id and hands it to the PushNotificationReceiver, which sends it to the server.
 */
using UnityEngine;
using Assets.MeldeBex.Utils;
using Assets.MeldeBex.Application;

namespace Assets.MeldeBex.PushNotification {
	class PushNotificationRegister : MonoBehaviour {

		private static readonly Logger logger = new Logger (typeof(PushNotificationRegister));

		public static void CheckForPushId () {
			JalvariaApplication application = ApplicationHandler.GetJalvariaApplication();
			logger.Debug("application.pushNotificationRegistrationId at start: " + application.pushNotificationRegistrationId);
			string versionCode = Config.GetHeaders(false)["VersionCode"];
			logger.Debug("Config.GetHeaders(false)[VersionCode]): " + versionCode);
			logger.Debug("application.pushNotificationRegistrationVersionCode: " + application.pushNotificationRegistrationVersionCode);
			if (string.IsNullOrEmpty (application.pushNotificationRegistrationId) || !application.pushNotificationRegistrationVersionCode.Equals(Config.GetHeaders(false)["VersionCode"])) {
				logger.Debug("push notification: register to GCM");
				using (AndroidJavaClass _ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject jo = _ajc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						jo.Call("getPushId");
					}
				}
			} else {
				logger.Debug("push notification: StartPushNotificationReceiver without register");
				GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<PushNotificationReceiver>().StartPushNotificationReceiver();
			}
		}
		
		public void RegisterCallBack(string registrationId){
			Debug.Log ("RegisterCallBack RECIEVED :" + registrationId);
			// GetComponent requires the PushNotificationReceiver to be on this same GameObject.
			GetComponent<PushNotificationReceiver>().Initialize(registrationId);
		}
	}
}
