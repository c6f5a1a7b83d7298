/*
 * One row of the boost shop: shows a localized amount label, a formatted price and an icon, and
 * exposes its button for the dialog to attach purchase handling.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
	public class BoostShopItem : MonoBehaviour
	{
		public TextMeshProUGUI amountLabel;

		public TextMeshProUGUI priceLabel;

		public Button button;

		public Image icon;

		public void SetAmount(int amount)
		{
			amountLabel.text = L.Format(LocaKeys.GENERAL_x_label, amount);
		}

		public void SetPrice(int price)
		{
			priceLabel.text = L.FormatNumber(price);
		}

		public void SetSprite(Sprite sprite)
		{
			icon.sprite = sprite;
		}
	}
}
