namespace com.jalvaria.core.entities.game
{
    /// <summary>
    /// Media file formats plus ANDROID and IOS; MP4 is zero, the default.
    /// </summary>
    public enum MediaType { MP4, JPG, FLV, WEBM, MP3, GIF, PNG, ANDROID, IOS, OGV }
}
