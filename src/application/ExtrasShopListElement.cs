using TMPro;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Shop list element extended by several TMPro text components and <see cref="alreadyBought"/>.
	/// </summary>
	public class ExtrasShopListElement : ShopListElement
	{
		public TextMeshProUGUI productNameLabel;
		public TextMeshProUGUI descriptionLabel;

		public RectTransform alreadyBought;

		/// <summary>
		/// This swaps the buy button for the marker; nothing in this class switches it back.
		/// </summary>
		public void MarkAsAlreadyBought()
		{
			alreadyBought.gameObject.SetActive(true);
			buyButton.gameObject.SetActive(false);
		}
	}
}
