/*
 * At Awake, attaches a click sound to every Button under this object, choosing the sound from an
 * optional ButtonSoundBehaviour. Buttons without that component get the small click, and all
 * sounds play through AudioEngine.Instance.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.foundation {

	public class ButtonSoundInitializer : MonoBehaviour {

		public ButtonSoundInitializer() {
		}

		private void Awake() {
			// Only buttons present at Awake are covered; passing true includes inactive children.
			var buttons = this.GetComponentsInChildren<UnityEngine.UI.Button>(true);

			foreach (var uiButton in buttons) {
				// Declared inside the loop so each listener captures its own handler.
				System.Action clickCommand = null;
				var sbUIButtonBehaviour = uiButton.GetComponent<ButtonSoundBehaviour>();

				if (sbUIButtonBehaviour == null) {
					clickCommand = this.PlaySmallButtonSound;
				} else {
					switch (sbUIButtonBehaviour.type) {

						case ButtonSoundBehaviour.Type.None: {
								break;
							}

						case ButtonSoundBehaviour.Type.Normal: {
								clickCommand = this.PlaySmallButtonSound;
								break;
							}

						case ButtonSoundBehaviour.Type.Big: {
								clickCommand = this.PlayBigButtonSound;
								break;
							}

						default: {
								SBDebug.LogError("Unknown button sound behaviour type: " + sbUIButtonBehaviour.type, null);
								break;
							}
					}
				}
				
				if (clickCommand != null) {
					uiButton.onClick.AddListener(() => clickCommand());
				}
			}
		}

		private void PlaySmallButtonSound() {
			const int 	variationIndex = 0;
			const float volume = 1f;
			// A new pitch between 0.8 and 1.0 is drawn on every click.
			var pitch = UnityEngine.Random.Range(0.8f, 1.0f);

			AudioEngine
				.Instance
				.PlaySFX(Sounds.UI.SMALL_BUTTON_CLICK, false, variationIndex, pitch, volume);
		}

		private void PlayBigButtonSound() {
			const float pitch = 1f;
			const float volume = 1f;
			// Picks a variation from 0 to BIG_BUTTON_CLICK_VARIATIONS - 1, because the int
			// Random.Range excludes its upper bound.
			var variationIndex = UnityEngine.Random.Range(0, Sounds.UI.BIG_BUTTON_CLICK_VARIATIONS);

			AudioEngine
				.Instance
				.PlaySFX(Sounds.UI.BIG_BUTTON_CLICK, false, variationIndex, pitch, volume);
		}
	}
}
