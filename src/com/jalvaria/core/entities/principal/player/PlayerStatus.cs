namespace com.jalvaria.core.entities.principal.player
{
    /// <summary>
    /// Player account states; ANONYMOUS is zero, the default for unset fields.
    /// </summary>
    public enum PlayerStatus {ANONYMOUS,UNVERIFIED,BANNED,DELETED,VERIFIED}
    
}
