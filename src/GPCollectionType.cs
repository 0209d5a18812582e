/*
 * Order is reversed from GK_CollectionType: here GLOBAL is 0, FRIENDS 1.
 */
using UnityEngine;

public enum GPCollectionType {
	GLOBAL = 0,
	FRIENDS = 1
}
