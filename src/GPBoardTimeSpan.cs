/*
 * Board time span with explicit values: today 0, week 1, all time 2.
 */
using UnityEngine;

public enum GPBoardTimeSpan {
	TODAY = 0,
	WEEK = 1,
	ALL_TIME = 2
}
