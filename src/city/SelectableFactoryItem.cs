/*
 * One pickable factory option. Configure fills in the price, the icons and the localized factory
 * name, and remembers the resource type. A button click dispatches that type through onBuildSignal
 * for the owning dialog to handle.
 */
#pragma warning restore 01591
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.city
{
    public class SelectableFactoryItem : MonoBehaviour {
        public TextMeshProUGUI priceLabel;
        public TextMeshProUGUI nameLabel;
        public Button button;
        public Image factoryIcon;
        public Image resourceIcon;

        Resource.Type _resourceType;

        public ButtonSignal<Resource.Type> onBuildSignal = new ButtonSignal<Resource.Type>();

        /// <summary>
        /// The click listener is attached in Awake, so a click before Configure dispatches the
        /// default Resource.Type value.
        /// </summary>
        public void Awake() {
            button.AddClickListener(OnBuildButtonClick);
        }

        public void Configure(int price, Sprite resourceSprite, Sprite factorySprite, Resource.Type resourceType) {
            priceLabel.text = L.FormatNumber(price);
            resourceIcon.sprite = resourceSprite;
            factoryIcon.sprite = factorySprite;
            _resourceType = resourceType;
            nameLabel.text = LocalizationHelpers.GetFactoryName(resourceType);
        }

        void OnBuildButtonClick() {
            // onBuildSignal is initialized at its declaration, so this check only matters if
            // something assigns null to the public field.
            if (onBuildSignal != null) {
                onBuildSignal.Dispatch(_resourceType);
            }
        }
    }
}
