namespace com.jalvaria.core.entities.match
{
    /// <summary>
    /// Why a match ended: win, draw, reject, surrender or timeout; NORMAL_WIN is zero.
    /// </summary>
    public enum MatchEndedReason {NORMAL_WIN,NORMAL_DRAW,REJECT,SURRENDER,TIMEOUT}
    
}
