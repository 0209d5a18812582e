namespace Assets.MeldeBex.Games.Timers
{
    /// <summary>
    /// Interface should be implemented by class that wants to listen to the FinishedTimer event.
    /// </summary>
    public interface TimerFinishedCallbackInterface
    {
        /// <summary>
        /// Takes no arguments, so a listener on several timers cannot tell which finished.
        /// </summary>
        void TimerFinished();
    }
}
