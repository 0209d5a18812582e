/// <summary>
/// Dotted keys for easter egg cooldown and quality, under easteregg_variables.
/// </summary>
public class EasterEggStrings
{
    public const string EASTEREGGCOOLDOWNSTRING = "easteregg_variables.cooldown";
    public const string EASTEREGGQUALITYSTRING = "easteregg_variables.quality";
}
