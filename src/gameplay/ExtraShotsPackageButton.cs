/*
 * Shows one extra-shots package and reports clicks on it. Configure stores the package, gives each
 * bubble image the first sprite of its color's collection and shows the price with the coin icon.
 * The click listener added in Start dispatches the stored package through pressedSignal. Image i
 * reads color i, so the package needs at least as many colors as bubbleSprites has images.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class ExtraShotsPackageButton : MonoBehaviour
    {
        public BubbleAppearanceConfig bubbleAppearanceConfig;
        public CoinsShopDescriptionsConfig coinsDescriptions;
        public ButtonSignal<GameplayExtraShotsDialogRoot.PackageConfig> pressedSignal = new ButtonSignal<GameplayExtraShotsDialogRoot.PackageConfig>();

        public Button button;
        public Image[] bubbleSprites;
        public ResourceListElement coinsElement;

        private GameplayExtraShotsDialogRoot.PackageConfig _package;


        private void Start()
        {
            // The lambda reads _package when the click happens, so a later Configure changes what
            // is sent without adding another listener.
            button.onClick.AddListener(()=> pressedSignal.Dispatch(_package));
        }
        
        public void Configure(GameplayExtraShotsDialogRoot.PackageConfig package)
        {
            _package = package;
            for (int i = 0; i < bubbleSprites.Length; i++)
            {
                bubbleSprites[i].sprite = bubbleAppearanceConfig.GetCollection(_package.colors[i]).sprites[0];
            }
            coinsElement.UpdateWithCoins(_package.price, coinsDescriptions.icon, false);
        }

    }
}
