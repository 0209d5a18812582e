namespace com.jalvaria.core.entities.principal.player
{
    /// <summary>
    /// Player connection kinds; ETHERNET is zero and so the default, not UNKNOWN.
    /// </summary>
    public enum NetworkType {ETHERNET,UNKNOWN,WIFI,MOBILE}
    
}
