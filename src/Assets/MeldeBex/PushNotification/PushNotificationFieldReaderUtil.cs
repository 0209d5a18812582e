namespace Assets.MeldeBex.PushNotification {
	class PushNotificationFieldReaderUtil {

		private static readonly string TITLE_START = "'title'";
		private static readonly string TITLE_END = " title'";
		private static readonly string SUBTITLE_START = "'subtitle'";
		private static readonly string SUBTITLE_END = " subtitle'";
		private static readonly string ALERT_START = "'alert'";
		private static readonly string ALERT_END = "message'";

		internal static string GetTitle(string message) {
			return GetSubMessage(message, 
			                     PushNotificationFieldReaderUtil.TITLE_START, 
			                     PushNotificationFieldReaderUtil.TITLE_END);
		}
		
		internal static string GetSubtitle(string message) {
			return GetSubMessage(message, 
			                     PushNotificationFieldReaderUtil.SUBTITLE_START, 
			                     PushNotificationFieldReaderUtil.SUBTITLE_END);
		}
		
		internal static string GetAlert(string message) {
			return GetSubMessage(message, 
			                     PushNotificationFieldReaderUtil.ALERT_START, 
			                     PushNotificationFieldReaderUtil.ALERT_END);
		}

		/// <summary>
		/// Assumes the format 'key' + one character + '...' + endIdentifier. For example, "'title':
		/// 'Hi title'" gives "Hi". The slice ends where endIdentifier starts, and the result is
		/// trimmed. A missing key or end marker gives an empty field.
		/// </summary>
		private static string GetSubMessage(string message,
		                                    string startIdentifier,
		                                    string endIdentifier) {
			int indexOfKey = message.IndexOf(startIdentifier);
			if (indexOfKey < 0) return "";
			message = message.Substring(indexOfKey + startIdentifier.Length + 1);
			int startSubMessage = message.IndexOf("'") + 1;
			int endSubMessage = message.IndexOf(endIdentifier);
			if (endSubMessage < startSubMessage) return "";
			return message.Substring (startSubMessage, endSubMessage-startSubMessage).Trim();
		}
	}
}
