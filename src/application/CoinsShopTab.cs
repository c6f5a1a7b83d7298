/*
 * Coin tab of the shop. It builds one list element per coin product that has a description and
 * turns each element's buy click into onBuyCoinsSignal, carrying the product id. It keeps a map
 * from product id to element, which the best-offer, position and animation methods look up. The
 * product list and the disabled label take turns being shown. After a purchase, the screen
 * positions of an entry's icon and of the buy-coins button give the start and end of a
 * flying-coins animation while the coin label counts up.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Services.InAppPurchase;

namespace alsanor.spiritbubbles.application
{
    public class CoinsShopTab : ShopTab
    {
        public Camera uiCamera;

        public BuyCoinsButton buyCoinsButton;

        public Sprite coinSprite;

        public TextMeshProUGUI disabledLabel;

        public HorizontalOrVerticalLayoutGroup contentPanel;

        public CoinShopListElement elementPrefab;
        
        public ButtonSignal<string> onBuyCoinsSignal = new ButtonSignal<string>();
        
        private Dictionary<string, CoinShopListElement> productIdToListElement = new Dictionary<string, CoinShopListElement>();

        /// <summary>
        /// The prefab stays in the scene as an inactive template; only its instantiated copies are
        /// switched on.
        /// </summary>
        public void Awake()
        {
            elementPrefab.gameObject.SetActive(false);
        }

        /// <summary>
        /// Passing true shows the label and hides the product list; false does the opposite.
        /// </summary>
        public void ShowDisabledLabel(bool active)
        {
            disabledLabel.gameObject.SetActive(active);
            contentPanel.gameObject.SetActive(!active);
        }

        /// <summary>
        /// A product id seen twice, whether in this call or an earlier one on the same tab, makes
        /// Dictionary.Add throw, so this is meant to run once per tab instance.
        /// </summary>
        public void SetUpCoinProducts(List<CoinsProductAndConfigEntry> products,
            ICoinsShopDescriptionsConfig coinShopDescription)
        {
            foreach (CoinsProductAndConfigEntry entry in products)
            {
                Product product = entry.product;
                CoinsPackageDescription config = coinShopDescription.GetDescriptionForProductName(entry.configEntry.productName);
                if (config != null)
                {
                    CoinShopListElement listElement = Instantiate(elementPrefab);
                    // With worldPositionStays false, the copy keeps its local values under the
                    // content panel, so the layout group places it instead of the prefab's world
                    // position.
                    listElement.transform.SetParent(contentPanel.transform, false);
                    listElement.gameObject.SetActive(true);
                    listElement.ConfigureWithProductConfigEntry(entry, config);
                
                    // product is a fresh local on each iteration, so every button dispatches its
                    // own product id.
                    listElement.buyButton.onClick.AddListener(() => { onBuyCoinsSignal.Dispatch(product.productId); });
                
                    productIdToListElement.Add(product.productId, listElement);      
                }
                else
                {
                    SBDebug.LogError("No coin package description for id.", product.productId);
                }
            }

        }

        /// <summary>
        /// Every element's flag is cleared before one is set, so at most one element shows as best
        /// offer; an id missing from the map throws KeyNotFoundException after the others are
        /// already cleared.
        /// </summary>
        public void OverrideBestOfferProduct(string productId)
        {
            foreach (CoinShopListElement element in productIdToListElement.Values)
            {
                element.OverrideIsBestOffer(false);
            }

            productIdToListElement[productId].OverrideIsBestOffer(true);
        }

        public void DisplayNoConnectionMessage()
        {
            ShowDisabledLabel(true);
            disabledLabel.text = L.Format(LocaKeys.SHOP_coin_shop_no_connection);
        }
        
        public Coroutine AnimateCoins(string productId,  int coinsAmount, Sequence sequence)
        {
            return StartCoroutine(AnimateCoinsRoutine(productId, coinsAmount, sequence));
        }

        private IEnumerator AnimateCoinsRoutine(string productId, int coinsAmount, Sequence sequence)
        {
            // The count-up runs for the sequence's full duration including loops, so the label
            // finishes together with the flying coins.
            buyCoinsButton.coinsLabel.CountUpCoins(coinsAmount, sequence.Duration(true));
            yield return sequence.WaitForCompletion();
        }

        /// <summary>
        /// Returns the coin shop listelement screen position of the requested product id.
        /// </summary>
        public Vector2 GetPositionOfCoinShopEntry(string productId)
        {
            Vector3 coinPosition = productIdToListElement[productId].icon.transform.position;
            // WorldToScreenPoint returns a Vector3; its depth component is dropped on conversion
            // to Vector2.
            return uiCamera.WorldToScreenPoint(coinPosition);
        }

        public Vector2 GetCoinButtonScreenPosition()
        {
            return uiCamera.WorldToScreenPoint(buyCoinsButton.transform.position);
        }
    }
}
