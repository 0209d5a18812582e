/*
 * Chooses friends (0) or global (1) scope for a collection.
 */
using UnityEngine;

public enum GK_CollectionType {
	FRIENDS,
	GLOBAL
}
