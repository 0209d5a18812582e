namespace Assets.MeldeBex.Localization
{
    /// <summary>
    /// All available locales
    /// </summary>
    public enum Locales
    {
        /// <summary>
        /// GERMAN is 0, so it is the default locale value.
        /// </summary>
        GERMAN,
        ENGLISH
    }
}
