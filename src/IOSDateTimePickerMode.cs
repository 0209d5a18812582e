/*
 * Picker modes numbered from 1; a default zero matches no mode.
 */
using UnityEngine;


public enum IOSDateTimePickerMode  {
	Time = 1, 
	Date = 2, 
	DateAndTime = 3,
	CountdownTimer = 4
}
