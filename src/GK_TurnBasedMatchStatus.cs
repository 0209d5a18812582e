/// <summary>
/// Turn-based match status; Matching is 3, coming after Ended at 2.
/// </summary>
public enum GK_TurnBasedMatchStatus {
	Unknown = 0,
	Open = 1,
	Ended = 2,
	Matching = 3
}
