/*
 * Stops the sound effects that are playing the first variation of the given id.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application {

	public class StopSoundCommand : global::alsanor.spiritbubbles.foundation.BaseCommand {

		[Inject]
		public IAudioEngine _audioEngine { private get; set; }

		public void Execute(string soundId) {
			_audioEngine.StopSFX(soundId);
		}
	}
}
