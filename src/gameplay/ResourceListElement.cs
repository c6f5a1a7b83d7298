using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// One entry of a price or resource list: an icon and an amount.
    /// </summary>
    public class ResourceListElement : MonoBehaviour
    {
        public Image iconImage;
        public Text amountLabel;

        public void UpdateWithCoins(int amount, Sprite icon, bool isAnimated)
        {
            iconImage.sprite = icon;
            amountLabel.text = amount.ToString();
            if (isAnimated)
            {
                amountLabel.transform.DOScale(0f, 0.3f).From().SetEase(Ease.OutBack).SetUpdate(true);

            }
        }
    }
}
