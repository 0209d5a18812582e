/*
 * Ad placement at the top (0) or bottom (1) of the screen.
 */
using UnityEngine;


public enum iAdGravity {
	TOP,	
	BOTTOM
}
