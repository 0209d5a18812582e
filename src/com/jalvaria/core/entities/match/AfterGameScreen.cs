namespace com.jalvaria.core.entities.match
{
    /// <summary>
    /// Screens shown after a match: app download, app downloaded, or website.
    /// </summary>
    public enum AfterGameScreen { APP_DOWNLOAD, APP_DOWNLOADED, WEBSITE }

}
