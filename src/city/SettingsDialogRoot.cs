/*
 * Connects the settings dialog to its services in OnPostConstruct. The toggles take the audio
 * engine's current state and then forward each change to it. The support button opens the FAQ, and
 * the close button dismisses the dialog.
 */
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The settings dialog: music and sound on or off (kept by the audio engine), the support screen and the
    /// Google Play sign-in.
    /// </summary>
    public class SettingsDialogRoot : AnimatedModalSceneRoot
    {
        public Button closeButton;
        public Toggle musicToggle;
        public Toggle sfxToggle;
        public Button supportButton;
        public GooglePlayLoginButton googlePlayLoginButton;

        [Inject]
        public IAudioEngine _audioEngine { private get; set; }

        [Inject]
        public IHelpshiftService _helpshiftService { private get; set; }

        [Inject]
        public FeatureFlags _featureFlags { private get; set; }

        [Inject]
        public ISocialIdentityService _socialIdentityService { private get; set; }

        public override void OnPostConstruct()
        {
            // isOn is set before the listeners are added, so these first values are not sent back
            // to the audio engine.
            musicToggle.isOn = _audioEngine.IsMusicOn();
            sfxToggle.isOn = _audioEngine.IsSfxOn();
            musicToggle.onValueChanged.AddListener(isOn => _audioEngine.ToggleMusicVolume(isOn));
            sfxToggle.onValueChanged.AddListener(isOn => _audioEngine.ToggleSfxVolume(isOn));
            supportButton.AddClickListener(_helpshiftService.ShowFAQ);
            closeButton.AddClickListener(Dismiss);

            // The login button starts hidden; ShowGooglePlayButtonIfEnabled decides whether to
            // show it after Setup has given it the flags and identity service.
            googlePlayLoginButton.gameObject.SetActive(false);
            googlePlayLoginButton.Setup(_featureFlags, _socialIdentityService);
            googlePlayLoginButton.ShowGooglePlayButtonIfEnabled();
        }
    }
}
