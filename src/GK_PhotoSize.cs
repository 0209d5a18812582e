/*
 * Player photo size choice: small is 0, normal is 1.
 */
using UnityEngine;

public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
