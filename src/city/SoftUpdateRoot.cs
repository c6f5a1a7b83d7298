/*
 * Soft-update modal. The update button tracks soft_update_clicked, opens the update URL that
 * GeneralConfig lists for the current environment, and dismisses the modal.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace alsanor.spiritbubbles.city
{
    public class SoftUpdateRoot : AnimatedModalSceneRoot
    {
        public Button updateButton;
        public Button dismissButton;

        [Inject]
        public ITrackingService _trackingService { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }

        public override void OnPostConstruct ()
        {
            updateButton.AddClickListener(HandleUpdateButton);
            // Dismiss is wired in directly as the listener, so this path tracks no event.
            dismissButton.AddClickListener(Dismiss);
        }

        void HandleUpdateButton ()
        {
            _trackingService.TrackEvent("soft_update_clicked");
            var updateURLs = _configService.GetConfig<GeneralConfig>().updateURLs;
            string url = updateURLs.GetURL (SbsEnvironment.CurrentEnvironment);
            Application.OpenURL (url);
            Dismiss ();
        }
    }
}
