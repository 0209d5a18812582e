namespace com.jalvaria.core.entities.share
{
    /// <summary>
    /// Share targets; OTHER is zero here, while in extra.share.SharingApp WHATSAPP is zero.
    /// </summary>
    public enum SharingApp { OTHER, FACEBOOK, SMS, WHATSAPP, EMAIL }
}
