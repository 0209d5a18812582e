/*
 * Image format for gallery loads: PNG is 0, JPEG is 1.
 */
using UnityEngine;

public enum IOSGalleryLoadImageFormat {
	PNG,
	JPEG
}
