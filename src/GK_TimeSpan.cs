/// <summary>
/// Time span choices by order: today 0, week 1, all time 2.
/// </summary>
public enum GK_TimeSpan {
	TODAY,
	WEEK,
	ALL_TIME
}
