/*
 * Per-button setting that ButtonSoundInitializer reads to pick a click sound, or none.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.foundation {
	public class ButtonSoundBehaviour : MonoBehaviour {

		public Type type;

		public enum Type {
			None,
			Normal,
			Big
		}
	}
}
