/// <summary>
/// Purchase state by order: purchased 0, canceled 1, refunded 2.
/// </summary>
public enum GooglePurchaseState  {
	PURCHASED, CANCELED, REFUNDED
}
