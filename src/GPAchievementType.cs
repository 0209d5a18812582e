/*
 * Achievement kinds set explicitly: standard is 0, incremental is 1.
 */
using UnityEngine;

public enum GPAchievementType {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}
