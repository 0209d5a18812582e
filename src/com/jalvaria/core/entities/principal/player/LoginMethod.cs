namespace com.jalvaria.core.entities.principal.player
{
    /// <summary>
    /// Login providers or a mixed login; FACEBOOK is zero, the default value.
    /// </summary>
    public enum LoginMethod {FACEBOOK,SOCIAL,JALVARIA,MIX,TWITTER,GOOGLE}
    
}
