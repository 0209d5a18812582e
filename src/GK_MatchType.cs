/// <summary>
/// Match kind by declaration order: turn-based is 0, real-time is 1.
/// </summary>
public enum GK_MatchType {
	TurnBased,
	RealTime
}
