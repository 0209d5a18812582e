namespace Assets.MeldeBex.MainMenu.Profile
{
    /// <summary>
    /// The different ageCategories used for selection
    /// </summary>
    enum AgeCategory
    {
        /// <summary>
        /// Unknown is last at 6, so the default 0 is FourteenNineteen.
        /// </summary>
        FourteenNineteen,
        TwentyTwentynine,
        ThirtyThirtynine,
        FourtyFourtynine,
        FiftyFiftynine,
        SixtyPlus,
        Unknown
    }
}
