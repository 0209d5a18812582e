/*
 * Game request kinds starting at 1: gift is 1, wish is 2.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
