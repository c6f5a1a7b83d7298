/*
 * Declares enums for an ad's screen position and for location-awareness modes.
 */
using UnityEngine;

public enum MoPubAdPosition
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
};

public enum MoPubLocationAwareness
{
	TRUNCATED,
	DISABLED,
	NORMAL
}
