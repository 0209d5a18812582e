/*
 * Reliable (0) or unreliable (1) mode for sending match data.
 */
using UnityEngine;

public enum GK_MatchSendDataMode {
	RELIABLE = 0,
	UNRELIABLE = 1
}
