/*
 * Displays one factory upgrade tier. Configure takes a Data value and sets the background alpha,
 * label color, resource icon, checkmark, lock icon, capacity and localized tier text from it.
 */
#pragma warning restore 01591
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class UpgradeFactoryTierPanel : MonoBehaviour
    {
        /// <summary>
        /// Both flags false marks the next tier to buy. UpgradeFactoryDialogRoot derives the flags
        /// from strict less-than and greater-than comparisons, so it never sets both to true.
        /// </summary>
        public struct Data
        {
            public bool isLocked;
            public bool isPurchased;
            public ResourceDescriptionConfigEntry resourceDescription;
            public int capacity;
            public int tier;
        }

        public Image backgroundImage;
        public Image resourceIcon;
        public TextMeshProUGUI capacityLabel;
        public TextMeshProUGUI tierLabel;
        public Color tierLabelColor_normal;
        public Color tierLabelColor_locked;
        public GameObject checkmark;
        public GameObject lockIcon;

        public void Configure(Data data)
        {
            // Only the next tier is fully opaque. Purchased and locked tiers both fade to 0.35
            // alpha and share the locked label color; only the checkmark and the lock icon tell
            // them apart.
            Color backgroundColor = new Color(1, 1, 1, !data.isLocked && !data.isPurchased ? 1 : 0.35f);
            backgroundImage.color = backgroundColor;

            tierLabel.color = !data.isLocked && !data.isPurchased ? tierLabelColor_normal : tierLabelColor_locked;
            resourceIcon.sprite = data.resourceDescription.icon;

            checkmark.SetActive(data.isPurchased);
            lockIcon.SetActive(data.isLocked);

            capacityLabel.text = L.FormatNumber(data.capacity);
            tierLabel.text = L.Format(LocaKeys.CITY_factory_tier_label, data.tier);
        }
    }
}
