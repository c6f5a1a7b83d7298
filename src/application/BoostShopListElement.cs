/*
 * Fills one boost row of the shop from a BoostProductInfo and its sprite. Configure always sets
 * the header from the boost type. It then switches the row between an unlocked look (description,
 * buy button, default icon material) and a locked look (lock icon, unlock-level text, locked icon
 * material).
 */
using alsanor.spiritbubbles.gameplay;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace alsanor.spiritbubbles.application
{
    public class BoostShopListElement : MonoBehaviour
    {
        public Image icon;
        public Image lockIcon;
        public TextMeshProUGUI boostNameLabel;
        public TextMeshProUGUI descriptionLabel;
        public Button buyButton;

        public Material materialForLockedBoostIcon;

        public void Configure(BoostProductInfo boostInfo, Sprite boostSprite)
        {
            icon.sprite = boostSprite;
            boostNameLabel.text = LocalizationHelpers.GetBoostHeader(boostInfo.boostType);
            if (boostInfo.isUnlocked)
            {
                descriptionLabel.text = LocalizationHelpers.GetBoostDescription(boostInfo.boostType);
                lockIcon.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                // The material is set in both branches, so a row configured again after being
                // locked does not keep the locked material.
                icon.material = icon.defaultMaterial;
            }
            else
            {
                lockIcon.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(false);
                descriptionLabel.text = L.Format(LocaKeys.SHOP_boost_dialog_reach_level_to_unlock, boostInfo.unlockLevel);
                icon.material = materialForLockedBoostIcon;
            }
        }
    }
}
