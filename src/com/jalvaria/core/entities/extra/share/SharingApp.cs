namespace com.jalvaria.core.entities.extra.share
{
    /// <summary>
    /// Share targets; WHATSAPP is zero here, so it is the default.
    /// </summary>
    public enum SharingApp { WHATSAPP, OTHER, FACEBOOK, EMAIL, SMS }
}
