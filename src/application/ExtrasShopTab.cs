/*
 * Extras tab that offers only the extended-lives product, through one fixed list element whose buy
 * button feeds onBuyExtendedLivesSignal. When the purchaseExtendedLives feature flag is off or no
 * product is supplied, the tab shows a coming-soon label instead of the list.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Services.InAppPurchase;

namespace alsanor.spiritbubbles.application
{
	public class ExtrasShopTab : ShopTab
	{
		public ScrollRect scrollRect;

		public TextMeshProUGUI disabledLabel;

		public ExtrasShopListElement extendedLivesElement;

		public ButtonSignal onBuyExtendedLivesSignal = new ButtonSignal();

		public class ExtendedLivesShopListElementData
		{
			public Product product;
			public bool alreadyBought;
			public int normalMaxLives;
			public int extendedMaxLives;
		}

		private void Awake()
		{
			// Set up extended lives purchase button
			onBuyExtendedLivesSignal.BindToButton(extendedLivesElement.buyButton);
		}

		/// <summary>
		/// Passing true shows the label and hides the scroll view; false shows the scroll view.
		/// </summary>
		public void ShowDisabledLabel(bool isEnabled)
		{
			scrollRect.gameObject.SetActive(!isEnabled);
			disabledLabel.gameObject.SetActive(isEnabled);
		}

		public void DisplayNoConnectionMessage()
		{
			// With the feature switched off, coming soon is shown even when offline.
			if(!FeatureFlagsContainer.Instance.purchaseExtendedLives)
			{
				DisplayComingSoonMessage();
				return;
			}
			ShowDisabledLabel(true);
			disabledLabel.text = L.Format(LocaKeys.SHOP_coin_shop_no_connection);
		}

		public void DisplayComingSoonMessage()
		{
			ShowDisabledLabel(true);
			disabledLabel.text = L.Format(LocaKeys.SHOP_coming_soon);
		}

		public void SetUpProducts(ExtendedLivesShopListElementData data)
		{
			if(!FeatureFlagsContainer.Instance.purchaseExtendedLives)
			{
				DisplayComingSoonMessage();
				return;
			}
			if(data.product != null)
			{
				ShowDisabledLabel(false);

				// The labels are set after ConfigureWithProduct, so this text is what ends up
				// shown; the description is filled with the normal and the extended maximum number
				// of lives.
				extendedLivesElement.ConfigureWithProduct(data.product);
				extendedLivesElement.productNameLabel.text = L.Format(LocaKeys.SHOP_extended_lives_product);
				extendedLivesElement.descriptionLabel.text = L.Format(LocaKeys.SHOP_extended_lives_in_shop,
					data.normalMaxLives,
					data.extendedMaxLives);

				if(data.alreadyBought)
				{
					// Hiding the buy button keeps an owned upgrade from being bought again through
					// this element.
					extendedLivesElement.MarkAsAlreadyBought();
				}
			}
			else
			{
				DisplayComingSoonMessage();
			}
		}
	}
}
