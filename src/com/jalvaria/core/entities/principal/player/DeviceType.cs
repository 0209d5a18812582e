namespace com.jalvaria.core.entities.principal.player
{
    /// <summary>
    /// Player device kinds; PC is zero, so unset values read as PC.
    /// </summary>
    public enum DeviceType {PC,UNKNOWN,TABLET,MOBILE}
    
}
