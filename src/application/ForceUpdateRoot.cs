using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The force-update prompt: it never closes, and its button opens the store URL of the current
    /// environment.
    /// </summary>
    public class ForceUpdateRoot : AnimatedModalSceneRoot
    {
        public Button updateButton;

        [Inject]
        public ConfigService _configService { private get; set; }

        public override void OnPostConstruct()
        {
            updateButton.AddClickListener(HandleUpdateButton);
        }

        void HandleUpdateButton()
        {
            Application.OpenURL(_configService.GetConfig<GeneralConfig>().updateURLs.GetURL(SbsEnvironment.CurrentEnvironment));
        }

        protected override bool HandleBackButton()
        {
            return true;
        }
    }
}
