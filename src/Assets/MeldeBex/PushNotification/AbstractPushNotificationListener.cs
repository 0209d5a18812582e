namespace Assets.MeldeBex.PushNotification
{
    /// <summary>
    /// Implementers receive each push message text and a signal when the service is ready.
    /// </summary>
    interface AbstractPushNotificationListener
    {
        /// <summary>
        /// Gets executed when a new push notification is received by the push notification service
        /// </summary>
        /// <param name="lastMessage">The message in the push notification</param>
        void MessageReceived(string lastMessage);

        /// <summary>
        /// Gets executed when the push notification service is ready
        /// </summary>
        void ReadyToListenForPushNotifications();
    }
}
