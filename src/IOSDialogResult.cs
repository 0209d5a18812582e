/*
 * Same answers as AndroidDialogResult minus CLOSED; values run 0 to 4.
 */
using UnityEngine;

public enum IOSDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
