/*
 * Banner sizes starting at 1, so MEDIUM_RECTANGLE ends at 5.
 */
using UnityEngine;

public enum GADBannerSize {
	BANNER = 1,
	SMART_BANNER,
	FULL_BANNER,
	LEADERBOARD,
	MEDIUM_RECTANGLE
}
