namespace com.jalvaria.core.entities.lottery
{
    /// <summary>
    /// Eight lottery winner states; declaration order sets the values, ACCEPTED being zero.
    /// </summary>
    public enum WinnerStatus {ACCEPTED,SENT_WRONG,INFORMED,SEND_PENDING,EXPIRED,NONE,SENT,REFUSED}
    
}
