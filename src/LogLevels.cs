/*
 * Log levels growing more detailed in order, NONE 0 to VERBOSE 5.
 */
using UnityEngine;

public enum LogLevels {

	NONE,
	ERROR,
	WARN,
	INFO,
	DEBUG,
	VERBOSE
}
