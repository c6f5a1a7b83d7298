/*
 * Plays sound effects and music through pooled AudioSource child objects, and switches mixer
 * groups on and off while saving those switches in PlayerPrefs. Clips are looked up by id and
 * variation index across registered SoundsCollections. A pooled source counts as free while its
 * GameObject is inactive: SetupAudioSourceAndPlay activates it and ResetAudioSourceAndStop hands
 * it back. Sound effects release their source when playback ends, while music loops and is swapped
 * by cross-fading into a free source. Each AudioGroup name serves both as an exposed mixer float
 * name and as the key of its AudioGroupState, which holds the running volume fade so a new toggle
 * can cancel it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.foundation;

public class AudioEngine : MonoBehaviour, IAudioEngine, IBaseEngine {

	/// <summary>
	/// Starting size of the music pool. One cross-fade occupies two sources, and PlayMusic creates
	/// more when every source is active.
	/// </summary>
	private const int MUSIC_POOL_SIZE = 3;
	/// <summary>
	/// 0 dB is unity gain, and the -80 dB below is treated as silence by the group toggles and by
	/// OnDisable.
	/// </summary>
	private const float NORMAL_DB_OUTPUT = 0f;
	private const float MUTE_DB_OUTPUT = -80f;
	private const string SFX_AS_BASE_NAME = "SFXAudioSource";
	private const string MUSIC_AS_BASE_NAME = "MusicAudioSource";

	// MIXER GROUPS
	public AudioMixer mixer;
	public AudioMixerGroup masterGroup;
	public AudioMixerGroup musicGroup;
	public AudioMixerGroup sfxGroup;
	public AudioMixerGroup voiceGroup;

	// SINGLETON
	private static AudioEngine _instance;
	/// <summary>
	/// Found lazily with FindObjectOfType on first access and then cached; Awake does not assign
	/// it, so it is null while no AudioEngine is loaded.
	/// </summary>
	public static AudioEngine Instance {
		get {
			if (!_instance) {
				_instance = FindObjectOfType<AudioEngine>();
			}
			return _instance;
		}
	}

	// SERIALIZED SETTINGS
	public int initialSfxPoolSize = 3;
	/// <summary>
	/// Seconds used by every music cross-fade and by FadeMusic.
	/// </summary>
	public float crossFadeDuration = 1f;

	// AUDIO SOURCES
	private HashSet<AudioSource> _musicAudioSources = new HashSet<AudioSource>();
	/// <summary>
	/// Both pools only grow, since sources are added and never removed; being in a set does not
	/// make a source free, an inactive GameObject does.
	/// </summary>
	private HashSet<AudioSource> _sfxAudioSources = new HashSet<AudioSource>();

	// AUDIO GROUP STATES
	private Dictionary<string, AudioGroupState> _audioGroupStates = new Dictionary<string, AudioGroupState>();

	/// <summary>
	/// Per mixer group, holds the coroutine currently driving its exposed volume, so
	/// ToggleGroupVolume can stop it before starting another.
	/// </summary>
	private class AudioGroupState {
		public string name;
		public bool volumeOn;
		public Coroutine volumeFadeRoutine;
	}

	// SOUNDS COLLECTIONS
	[SerializeField]
	private List<SoundsCollection> soundsCollections = new List<SoundsCollection>();

	// Used to lower/resume the playing music audio sources
	private Dictionary<AudioSource, float> _loweredAudioSourcesWatingForResume = new Dictionary<AudioSource, float>();

	#region AudioEngine Implementation

	// ENABLE/DISABLE
	private void OnEnable() {
		// ClearFloat hands the exposed Master value back to the mixer snapshot, undoing the mute
		// applied in OnDisable.
		mixer.ClearFloat(AudioGroup.Master.ToString()); // UnMute
	}

	private void OnDisable() {
		mixer.SetFloat(AudioGroup.Master.ToString(), MUTE_DB_OUTPUT); // Mute

		// Resetting also deactivates each source, so every pooled source is free again after
		// re-enabling.
		foreach (AudioSource sfxAudioSource in _sfxAudioSources) {
			ResetAudioSourceAndStop(sfxAudioSource);
		}

		foreach (AudioSource musicAudioSource in _musicAudioSources) {
			ResetAudioSourceAndStop(musicAudioSource);
		}
	}

	// AWAKE / INIT
	void Awake () {
		// Kept across scene loads, so the pools and any playing music survive scene changes.
		DontDestroyOnLoad(gameObject);
		Init();
	}
	
	// INIT
	private void Init () {
		// Group states must exist before LoadAudioLevels runs, because ToggleGroupVolume looks
		// them up and stores its fade coroutine in them.
		CreateAudioGroupStates();
		CreateInitialMusicAudioSources(MUSIC_POOL_SIZE);
		CreateInitialSfxAudioSources(initialSfxPoolSize);
		LoadAudioLevels();
	}

	// AUDIO SOURCE MANAGEMENT
	private void CreateInitialMusicAudioSources(int amount) {
		for (int i = 0; i < amount; ++i) {
			CreateAndAddMusicAudioSource();
		}
	}

	private void CreateInitialSfxAudioSources(int amount) {
		for (int i = 0; i < amount; ++i) {
			CreateAndAddSfxAudioSource();
		}
	}

	private AudioSource CreateAndAddMusicAudioSource() {
		return CreateAndAddAudioSource(MUSIC_AS_BASE_NAME, _musicAudioSources);
	}

	private AudioSource CreateAndAddSfxAudioSource() {
		return CreateAndAddAudioSource(SFX_AS_BASE_NAME, _sfxAudioSources);
	}

	private AudioSource CreateAndAddAudioSource(string baseName, HashSet<AudioSource> audioSourceSet) {
		string name = baseName;
		var go = new GameObject(name);
		// Parented under the engine, so DontDestroyOnLoad keeps the pooled sources too.
		go.transform.SetParent(transform);
		var audioSource = go.AddComponent<AudioSource>();
		audioSourceSet.Add(audioSource);
		// Created inactive so GetAvailableSFXAudioSource and PlayMusic treat it as free.
		go.SetActive(false);
		return audioSource;
	}

	// AUDIO GROUP MIXER STATE
	private void CreateAudioGroupStates() {
		AudioMixerGroup[] mixerGroups = mixer.FindMatchingGroups("/"); // Return all (root) audio mixer groups
		foreach (AudioMixerGroup amg in mixerGroups) {
			CreateAndAddAudioGroupState(amg.name);
		}
	}

	private AudioGroupState CreateAndAddAudioGroupState(string groupName) {
		AudioGroupState state = new AudioGroupState();
		state.name = groupName;
		float volume;
		mixer.GetFloat(groupName,out volume);
		state.volumeOn = volume <= MUTE_DB_OUTPUT;
		// Dictionary.Add throws on a duplicate name, so two root groups with the same name stop
		// Init at this point.
		_audioGroupStates.Add(groupName, state);
		return state;
	}

	#region Sounds Collection Registration
	public void RegisterSoundsCollection(SoundsCollection collection) {
		// Later registrations take priority in FindAudioClip, because collections are searched
		// from the end.
		soundsCollections.Add(collection);
	}

	public void UnregisterSoundsCollection(SoundsCollection collection) {
		soundsCollections.Remove(collection);
	}

	public void ClearAudioLibrary() {
		soundsCollections.Clear();
	}
	#endregion

	// SOUND EFFECT
	public Coroutine PlaySFX(string soundId, bool duck = false, int variationIndex = 0, float pitch = 1, float volume = 1) {
		// The returned coroutine finishes once the clip has stopped and its source is back in the
		// pool, so a caller can yield on it to wait for the effect.
		return StartCoroutine(PlaySFXRoutine(soundId, duck, variationIndex, pitch, volume));
	}

    IEnumerator PlaySFXRoutine(string soundId, bool duck, int variationIndex, float pitch, float volume) {
        AudioClip audioClip = FindAudioClip(soundId, variationIndex);

        if (audioClip != null) {
	        // Ducking only changes the output group: the clip goes to voiceGroup instead of
	        // sfxGroup.
	        AudioMixerGroup mixerGroup = duck ? voiceGroup : sfxGroup;
	        AudioSource audioSource = GetAvailableSFXAudioSource();
	        SetupAudioSourceAndPlay(mixerGroup, audioSource, audioClip, false, pitch, volume);
            // The source is released only after playback stops, either at the clip's end or
            // through StopSFX.
            yield return StartCoroutine(ReleaseSfxAudioSourceOnFinishedPlaying(audioSource));
        }
    }

	// STOP SFX
	public void StopSFXWithFadeOut(string soundId, float duration) {
		StartCoroutine(StopSFXWithFadeOutRoutine(soundId, duration));
	}

	public IEnumerator StopSFXWithFadeOutRoutine(string soundId, float duration) {
		// Iterates a copy because the yield below lets other calls add sources to the live set,
		// which would break its enumeration.
		foreach (AudioSource audioSource in new List<AudioSource>(_sfxAudioSources)) {
			// Matches by clip name rather than by id lookup.
			if (audioSource.clip != null && audioSource.clip.name == soundId) {
				StartCoroutine(FadeAudioSourceVolume(audioSource, audioSource.volume, 0, duration));
				// Matches are faded one after another, so two matching sources with duration 1
				// take 2 seconds in all.
				yield return new WaitForSeconds(duration);
				ResetAudioSourceAndStop(audioSource);
			}
		}
	}

	public void StopSFX(string soundId, int variationIndex = 0) {
		// Only the clip at variationIndex is matched, so other variations of the same id keep
		// playing.
		AudioClip audioClip = FindAudioClip(soundId, variationIndex);
		foreach (AudioSource audioSource in _sfxAudioSources) {
			if (audioSource.clip == audioClip) {
				// Stopping is enough: the source's release coroutine then sees it is no longer
				// playing and returns it to the pool.
				audioSource.Stop();
			}
		}
	}

	IEnumerator ReleaseSfxAudioSourceOnFinishedPlaying (AudioSource audioSource) {
		// Polled once per frame. Play was called in the same frame before this loop starts, so it
		// does not end early.
		while (audioSource.isPlaying) {
			yield return null;
		}
		ResetAudioSourceAndStop(audioSource);
	}

	private AudioSource GetAvailableSFXAudioSource() {
		foreach (AudioSource audioSource in _sfxAudioSources) {
			// The first inactive source is free; when all are busy the pool grows by one.
			if (!audioSource.isActiveAndEnabled) return audioSource;
		}
		return CreateAndAddSfxAudioSource();
	}

	// MUSIC
	public void PlayMusic(string soundId, int variationIndex = 0,  float pitch = 1, float volume = 1) {
		AudioClip audioClip = FindAudioClip(soundId, variationIndex);
		if (audioClip != null) {
			AudioSource availableAudioSource = null;
			HashSet<AudioSource> playingAudioSources = new HashSet<AudioSource>();
			foreach (AudioSource audioSource in _musicAudioSources) {
				// One pass both detects a repeat request and sorts the sources: playing ones will
				// be faded out, and the first inactive one gets the new track.
				if (audioSource.isPlaying) {
					if (audioSource.clip == audioClip) return; // This music is already being played so we do nothing
					playingAudioSources.Add(audioSource);
				} else if (!audioSource.isActiveAndEnabled && availableAudioSource == null) {
					availableAudioSource = audioSource;
				}
			}
			// Happens when every source is still active, for example after several quick track
			// changes within one cross-fade.
			if (availableAudioSource == null) {
				availableAudioSource = CreateAndAddMusicAudioSource();
			}
			// With crossFadeDuration 1, suppose track A plays at volume 1 and PlayMusic(B, volume
			// 0.5) is called. B starts at 0 and rises to 0.5 over one second while A falls from 1
			// to 0, and then A's source is reset.
			StartCoroutine(CrossFadeMusic(audioClip, playingAudioSources, availableAudioSource, pitch, volume));
		}
	}

	public void FadeMusic(string soundId, int variationIndex = 0, float endVolume = 0) {
		StartCoroutine(FadeMusicRoutine(soundId, variationIndex, endVolume));
	}

	private IEnumerator FadeMusicRoutine(string soundId, int variationIndex, float endVolume) {
		AudioClip audioClip = FindAudioClip(soundId, variationIndex);
		if (audioClip != null) {
			// Iterates a copy, since the set can grow during the wait.
			foreach (AudioSource audioSource in new List<AudioSource>(_musicAudioSources)) {
				if (audioSource.clip == audioClip) {
					StartCoroutine(FadeAudioSourceVolume(audioSource,audioSource.volume, 0f, crossFadeDuration));
					yield return new WaitForSeconds(crossFadeDuration);
					ResetAudioSourceAndStop(audioSource);
				} 
			}
		}
	}
	
	IEnumerator CrossFadeMusic(AudioClip audioClip, HashSet<AudioSource> playingAsSet, AudioSource availableAS, float pitch = 1, float volume = 1) {
		if (availableAS != null) {
			// Starts looping at volume 0 so the fade-in begins silent.
			SetupAudioSourceAndPlay(musicGroup, availableAS, audioClip, true, pitch, 0); //Loop
			StartCoroutine(FadeAudioSourceVolume(availableAS, 0f, volume, crossFadeDuration));
		}
		foreach (AudioSource audioSource in playingAsSet) {
			StartCoroutine(FadeAudioSourceVolume(audioSource,audioSource.volume, 0f, crossFadeDuration));
		}
		// The wait uses scaled time, while FadeAudioSourceVolume advances with unscaled time.
		yield return new WaitForSeconds(crossFadeDuration);
		// The old sources are reset only after the wait so their fade-out is heard; resetting
		// restores volume 1 and deactivates them for reuse.
		foreach (AudioSource audioSource in playingAsSet) {
			ResetAudioSourceAndStop(audioSource);
		}
	}

	/// <summary>
	/// Saves each playing music source's volume and drops it to 0.01. While any saved volume is
	/// pending, further calls do nothing, so a second call cannot overwrite the saved levels with
	/// 0.01.
	/// </summary>
	public void SetAudioToLow()
	{
		//if a an audioSource was lower, dont lower it again;
		if(_loweredAudioSourcesWatingForResume.Count>0)
			return;
		
		_loweredAudioSourcesWatingForResume.Clear();
		//lower music
		foreach(AudioSource audioSource in _musicAudioSources){
			if(audioSource.isPlaying)
			{
				_loweredAudioSourcesWatingForResume.Add(audioSource, audioSource.volume);
				audioSource.volume = 0.01f;
			}
		}
	}

	public void ResumeLoweredAudio()
	{
		//resume lowered audio
		foreach(KeyValuePair<AudioSource, float> pair in _loweredAudioSourcesWatingForResume)
		{
			// Restores the volumes saved by SetAudioToLow; with nothing saved, this only clears
			// the empty map.
			pair.Key.volume = pair.Value;
		}
		_loweredAudioSourcesWatingForResume.Clear ();
	}
	
	#region Audio Mixer Volume
	public void ToggleMasterVolume(bool target, float fadeDuration = 0) {
		ToggleGroupVolume(AudioGroup.Master, target, fadeDuration);
	}

	public void ToggleSfxVolume(bool target, float fadeDuration = 0) {
		ToggleGroupVolume(AudioGroup.SFX, target, fadeDuration);
	}

	// AUDIO GROUP VOLUME
	public void ToggleMusicVolume(bool target, float fadeDuration = 0) {
		ToggleGroupVolume(AudioGroup.Music, target, fadeDuration);
	}

	/// <summary>
	/// Starts from the group's current exposed dB, so a fade interrupted midway continues from
	/// where it stopped. It also cancels any running fade on the group, so two coroutines never
	/// drive it at once. Muting Music from 0 dB with fadeDuration 2 moves it to -80 dB over two
	/// seconds; with fadeDuration 0, the first frame sets the start value and the next sets -80.
	/// </summary>
	public void ToggleGroupVolume(AudioGroup group, bool target, float fadeDuration = 0){

		string groupName = group.ToString();

		float startDb;
		mixer.GetFloat(groupName,out startDb);
		float endDb = target ? NORMAL_DB_OUTPUT : MUTE_DB_OUTPUT;
		AudioGroupState audioGroupState = GetAudioGroupState(groupName);
		KillGroupVolumeFadeRoutine(groupName);
		audioGroupState.volumeFadeRoutine = StartCoroutine(FadeAudioGroupVolume(groupName, startDb, endDb, fadeDuration));
		
		// The target switch is saved at once, before the fade completes.
		PersistAudioLevel(group, target);
	}
	#endregion

	#region Audio Mixer Settigns Persistence

	private string VolumeKeyForGroup(AudioGroup group){
		string groupName = group.ToString();
		// AudioGroup.Music gives the key AUDIO_LEVEL_PERSISTENCE_Music.
		return "AUDIO_LEVEL_PERSISTENCE_"+groupName;
	}

	private void PersistAudioLevel(AudioGroup group, bool state)
	{
		string key = VolumeKeyForGroup(group);
			

		// Stored as 1 for on and 0 for off.
		PlayerPrefs.SetInt(key, state ? 1 : 0);
		PlayerPrefs.Save();
	}

	private bool LoadAudioLevel(AudioGroup group)
	{
		string key = VolumeKeyForGroup(group);

		// A group with no saved entry counts as on.
		if(!PlayerPrefs.HasKey(key))//no settings persisted yet
			return true;

		int intState = PlayerPrefs.GetInt(key);
		return intState != 0;
	}

	public bool IsMusicOn()
	{
		// Reads the saved switch, not the mixer's current level, so during a fade it already
		// reports the target.
		return LoadAudioLevel(AudioGroup.Music);
	}

	public bool IsSfxOn()
	{
		return LoadAudioLevel(AudioGroup.SFX);
	}

	/// <summary>
	/// Only Music and SFX are restored, each with no fade; ToggleGroupVolume also writes the same
	/// values back to PlayerPrefs.
	/// </summary>
	public void LoadAudioLevels ()
	{
		var musicOn = IsMusicOn();
		ToggleMusicVolume(musicOn, 0);
		
		var sfxOn = IsSfxOn();
		ToggleSfxVolume(sfxOn, 0);
	}

	#endregion

	// SOUND HELPERS
	private AudioClip FindAudioClip(string soundId, int variationIndex) {
		// soundsCollections are traversed backwards since important instances that cannot
		// be replaced will be added first, like the UI global library

		for (int i = soundsCollections.Count - 1; i >= 0; i--) {
			// Within a collection, the first sound with a matching id and a valid variationIndex
			// wins. A matching sound whose clip list is too short for the index is passed over and
			// the search goes on, so variationIndex 2 finds nothing in a matching sound that has
			// only two clips.
			SoundsCollection collection = soundsCollections[i];
			foreach (SoundAndClipPair sound in collection.sounds) {
				if (string.Equals(sound.id, soundId)) {
					if (0 <= variationIndex && variationIndex < sound.clips.Count) {
						return sound.clips[variationIndex];
					}
				}
			}
		}
			
		SBDebug.LogWarning(String.Format("Audio not found: {0}, {1}", soundId, variationIndex), null);

		// Callers treat null as nothing to play.
		return null;
	}

	private string FindAudioId(AudioClip audioClip) {

		for (int i = soundsCollections.Count - 1; i >= 0; i--) {
			SoundsCollection collection = soundsCollections[i];
			List<SoundAndClipPair> soundsList = collection.sounds;
			for (int j = soundsList.Count - 1; j >= 0; j--) {
				SoundAndClipPair sound = soundsList[j];
				List<AudioClip> clips = sound.clips;
				for (int k = clips.Count - 1; k >= 0; k--) {
					AudioClip clip = clips[k];
					if (clip == audioClip) {
						return sound.id;
					} 
				}
			}
		}

		SBDebug.LogWarning(String.Format("AudioID not found: {0}", audioClip), null);

		return string.Empty;
	}


	private void SetupAudioSourceAndPlay(AudioMixerGroup mixerGroup, AudioSource audioSource, AudioClip audioClip, bool loop = false, float pitch = 1, float volume = 1) {
		// Activated first because Unity will not play an AudioSource on an inactive GameObject;
		// being active is also what marks the source as in use.
		audioSource.gameObject.SetActive(true);
		audioSource.outputAudioMixerGroup = mixerGroup;
		audioSource.loop = loop;
		audioSource.volume = volume;
		audioSource.pitch = pitch;
		audioSource.clip = audioClip;
		audioSource.Play();
	}

	private void ResetAudioSourceAndStop(AudioSource audioSource) {
		// Unity's null comparison also covers a source whose GameObject was destroyed.
		if (audioSource == null) return;
		audioSource.clip = null;
		audioSource.pitch = 1f;
		audioSource.volume = 1f;
		audioSource.outputAudioMixerGroup = null;
		// Deactivation returns the source to its pool, and volume and pitch were set back to 1 so
		// the next use starts from defaults.
		audioSource.gameObject.SetActive(false);
		audioSource.Stop();
	}

	// AUDIO GROUP STATE
	private AudioGroupState GetAudioGroupState(string groupName) {
		// Returns null when an AudioGroup name has no matching root mixer group state.
		if (_audioGroupStates.ContainsKey(groupName)) {
			return _audioGroupStates[groupName];
		} else {
			SBDebug.LogError("Audio Group State not found! Make sure all audio groups have equivalent names in the AudioGroup enum.", null);
			return null;
		}
	}

	/// <summary>
	/// Stopping the coroutine leaves the mixer at whatever level it had reached.
	/// </summary>
	private void KillGroupVolumeFadeRoutine(string groupName) {
		if (_audioGroupStates.ContainsKey(groupName) && _audioGroupStates[groupName].volumeFadeRoutine != null) {
			StopCoroutine(_audioGroupStates[groupName].volumeFadeRoutine);
			_audioGroupStates[groupName].volumeFadeRoutine = null;
		}
	}

	// FADING
	private IEnumerator FadeAudioSourceVolume(AudioSource audioSource, float start, float end, float duration) {
		// Steps once per frame with unscaled time, so fades run even while Time.timeScale is 0.
		// The last lerp step stops short of t = 1, so the final assignment is what lands exactly
		// on end; duration 1 at 60 frames per second takes about 60 frames.
		float t = 0.0f;
		while (t < 1.0f) {
			audioSource.volume = Mathf.Lerp(start, end, t);
			t += Time.unscaledDeltaTime / duration;
			yield return null;
		}
		audioSource.volume = end;
	}

	/// <summary>
	/// Unlike the source fade, this uses scaled Time.deltaTime, so it stalls while Time.timeScale
	/// is 0.
	/// </summary>
	private IEnumerator FadeAudioGroupVolume(string groupName, float start, float end, float duration) {
		float t = 0.0f;
		while (t < 1.0f) {
			mixer.SetFloat(groupName, Mathf.Lerp(start, end, t));
			t += Time.deltaTime / duration;
			yield return null;
		}

		mixer.SetFloat(groupName, end);
	}

	#endregion
}
