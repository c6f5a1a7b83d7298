/*
 * Enumerates the audio groups: master, music, sound effects and voice.
 */
using UnityEngine;

public enum AudioGroup
{
	Master,
	Music,
	SFX,
	Voice
}
