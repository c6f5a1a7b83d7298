/*
 * The shop panel drives each tile through the setters: boost type, name, amount, unlock level,
 * lock state and recommended marker. The tile itself keeps only the boost type, for the tap. Both
 * the amount and the unlock-level texts stay filled in, and SetLocked decides which of them is
 * visible.
 */
using Alsanor.Signals;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// One boost tile of BoostShopPanelWithOptions; a tap raises buttonPressedSignal with its boost.
    /// A locked tile shows the level that unlocks it instead of the amount.
    /// </summary>
    public class BoostShopPanelItem : MonoBehaviour
    {
        public Button button;
        public TextMeshProUGUI nameLabel;
        public TextMeshProUGUI amountLabel;
        public TextMeshProUGUI unlockLevelLabel;
        public Image lockIcon;
        public GameObject recommendedMarker;

        public Signal<BoostType> buttonPressedSignal = new Signal<BoostType>();

        private BoostType _boostType;

        private void Awake()
        {
            // The listener reads the field at tap time, so SetBoostType may run after Awake or
            // change later.
            button.AddClickListener(() => buttonPressedSignal.Dispatch(_boostType));
        }

        public void SetLocked(bool isLocked)
        {
            // Locked shows the lock and the unlock level and hides the amount; unlocked does the
            // reverse.
            lockIcon.enabled = isLocked;
            amountLabel.enabled = !isLocked;
            unlockLevelLabel.enabled = isLocked;
        }

        public void SetRecommended(bool isRecommended)
        {
            recommendedMarker.SetActive(isRecommended);
        }

        public void SetBoostType(BoostType boostType)
        {
            _boostType = boostType;
        }

        public void SetBoostName(string boostName)
        {
            nameLabel.text = boostName;
        }

        public void SetUnlockLevel(int unlockLevel)
        {
            unlockLevelLabel.text = L.Format(LocaKeys.CITY_start_level_unlock_first, unlockLevel);
        }

        public void SetAmount(int amount)
        {
            amountLabel.text = L.Format(LocaKeys.GENERAL_x_label, amount);
        }

        public Tween CreateAnimation()
        {
            // From() makes the tile grow from scale 0 to its current scale over 0.3 s with a small
            // overshoot. The tween is returned so the panel can sequence it.
            return transform.DOScale(0f, 0.3f).From().SetEase(Ease.OutBack);
        }
    }
}
