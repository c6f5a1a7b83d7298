/*
 * Sound collections are registered into a library, then effects and music are played, stopped or
 * faded by sound ID and variation index; volumes can be lowered, restored or toggled with an
 * optional fade, and PlaySFX returns a Coroutine the caller can yield on.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

public interface IAudioEngine : IBaseEngine
{
	void RegisterSoundsCollection(SoundsCollection collection);
	void UnregisterSoundsCollection(SoundsCollection collection);
	void ClearAudioLibrary();
	Coroutine PlaySFX(string soundId, bool duck = false, int variationIndex = 0, float pitch = 1.0f, float volume = 1.0f);
	void StopSFX(string soundId, int variationIndex = 0);
	void PlayMusic(string soundId, int variationIndex = 0, float pitch = 1.0f, float volume = 1.0f);
	void FadeMusic(string soundId, int variationIndex = 0, float endVolume = 0);
	void SetAudioToLow();
	void ResumeLoweredAudio();
	void ToggleSfxVolume(bool target, float fadeDuration = 0f );
	void ToggleMusicVolume(bool target, float fadeDuration = 0f );
	bool IsMusicOn();
	bool IsSfxOn();
}
