/*
 * The first instance to start enables the PushNotificationRegister on the ImmortalMonobehaviour
 * object, guarded by a static flag. Every instance then destroys its own GameObject.
 */
using UnityEngine;

namespace Assets.MeldeBex.PushNotification {
	class PushNotificationRegistrationInitializer : MonoBehaviour{

		private static bool hasBeenInitialized = false;
		
		// Use this for initialization
		void Start () {
			if(!PushNotificationRegistrationInitializer.hasBeenInitialized) {
				PushNotificationRegistrationInitializer.hasBeenInitialized = true;
				GameObject.FindGameObjectWithTag("ImmortalMonobehaviour").GetComponent<PushNotificationRegister>().enabled = true;
			}
			Object.Destroy(this.gameObject);
		}
	}
}
