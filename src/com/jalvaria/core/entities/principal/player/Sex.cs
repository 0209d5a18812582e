namespace com.jalvaria.core.entities.principal.player
{
    /// <summary>
    /// Player sex values; UNDEFINED is zero, so unset values read UNDEFINED.
    /// </summary>
    public enum Sex {UNDEFINED,MALE,FEMALE}
    
}
