/*
 * Gender values by order; Unknown is 0, so it is the default.
 */
using UnityEngine;


public enum GoogleGender {
	Unknown,
	Male,
	Female
}
