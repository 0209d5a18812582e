/// <summary>
/// Purchase transaction states with explicit values from purchased 0 to restored 3.
/// </summary>
public enum InAppPurchaseState
{
	Purchased = 0, Failed = 1, Deferred = 2, Restored = 3
}
