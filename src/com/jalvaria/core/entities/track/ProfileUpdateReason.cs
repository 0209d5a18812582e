namespace com.jalvaria.core.entities.track
{
    /// <summary>
    /// Reasons a profile update is tracked; INAPP_TUTORIAL is zero, the default.
    /// </summary>
    public enum ProfileUpdateReason { INAPP_TUTORIAL, INAPP, PRIZECONFIRM, FACEBOOKREGISTRATION }
}
