/*
 * Groups the package buttons and a cancel button into one panel. Awake forwards every button's
 * pressedSignal to packageSelectedSignal and binds cancelSignal to the cancel button. Configure
 * gives package i to button i.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
    public class ExtraShotsPanel : MonoBehaviour
    {
        public ButtonSignal<GameplayExtraShotsDialogRoot.PackageConfig> packageSelectedSignal = new ButtonSignal<GameplayExtraShotsDialogRoot.PackageConfig>();
        public ButtonSignal cancelSignal = new ButtonSignal();

        public ExtraShotsPackageButton[] packageButtons;
        public Button cancelButton;

        private void Awake()
        {
            foreach (ExtraShotsPackageButton packageButton in packageButtons)
            {
                packageButton.pressedSignal.AddListener((packageConfig =>packageSelectedSignal.Dispatch(packageConfig)));
            }
            cancelSignal.BindToButton(cancelButton);
        }

        public void Configure(GameplayExtraShotsDialogRoot.ExtraShotsPanelConfig panelConfig)
        {
            // The loop runs over the buttons, so panelConfig.packages must hold at least
            // packageButtons.Length entries; any extra packages are ignored.
            for (int i = 0; i < packageButtons.Length; i++)
            {
                ExtraShotsPackageButton button = packageButtons[i];
                button.Configure(panelConfig.packages[i]);
            }
        }
    }
}
