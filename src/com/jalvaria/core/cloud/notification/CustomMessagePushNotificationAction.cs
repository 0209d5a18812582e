using UnityEngine;

namespace com.jalvaria.core.cloud.notification
{
	/// <summary>
	/// Two actions for a custom message push notification: UPDATE and NONE.
	/// </summary>
	public enum CustomMessagePushNotificationAction
	{
		UPDATE,
		NONE	
	}
}
