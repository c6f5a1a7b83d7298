/*
 * Turns a Data request into a PlaySFX or PlayMusic call on the injected audio engine. The string
 * overload builds a default request with variation 0, volume 1, pitch 1 and no ducking.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application {

	public class PlaySoundCommand : global::alsanor.spiritbubbles.foundation.BaseCommand {

		[Inject]
		public IAudioEngine _audioEngine { private get; set; }

		public struct Data {
			public bool isSFX;
			public string soundId;
			public int variationIndex;
			public float volume;
			public float pitch;
			public bool duck;

			/// <summary>
			/// Picks a variation from 0 to variationsCount - 1, because the int Random.Range
			/// excludes its upper bound; the default count of 1 always gives 0.
			/// </summary>
			public Data ConfigureAsSFX(string soundId, float volume = 1f, float pitch = 1f, int variationsCount = 1) {
				int variationIndex = Random.Range(0, variationsCount);
				return ConfigureAsSFXVariation(soundId, variationIndex, volume, pitch);
			}

			/// <summary>
			/// Changes this value and returns it, so the call can follow new Data() directly.
			/// </summary>
			public Data ConfigureAsSFXVariation(string soundId, int variationIndex, float volume = 1f, float pitch = 1f) {
				isSFX = true;
				this.soundId = soundId;
				this.variationIndex = variationIndex;
				this.volume = volume;
				this.pitch = pitch;
				duck = false;
				return this;
			}

			/// <summary>
			/// Leaves variationIndex and duck as they were, so a fresh Data plays variation 0.
			/// </summary>
			public Data ConfigureAsMusic(string soundId, float volume = 1f, float pitch = 1f) {
				isSFX = false;
				this.soundId = soundId;
				this.volume = volume;
				this.pitch = pitch;
				return this;
			}
		}

		public void Execute(string soundId, bool isSFX = true) {
			var data = new Data {
				isSFX = isSFX,
				soundId = soundId,
				variationIndex = 0,
				volume = 1f,
				pitch = 1f,
				duck = false
			};
			this.Execute(data);
		}

		public void Execute(Data data) {
			if (data.isSFX) {
				// duck applies only to sound effects; music ignores it.
				_audioEngine.PlaySFX(data.soundId, data.duck, data.variationIndex, data.pitch, data.volume);
			} else {
				_audioEngine.PlayMusic(data.soundId, data.variationIndex, data.pitch, data.volume);
			}
		}
	}
}
