/*
 * Builds the boost shop list by cloning a hidden template row once per boost. Each row's buy click
 * is forwarded as its BoostType through onBuyBoostSignal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
    public class BoostsShopTab : ShopTab
    {
        public VerticalLayoutGroup contentPanel;
        public BoostShopListElement elementPrefab;

        public ButtonSignal<BoostType> onBuyBoostSignal = new ButtonSignal<BoostType>();

        public void Awake()
        {
            elementPrefab.gameObject.SetActive(false);
        }

        public void SetUpBoostProducts(List<BoostProductInfo> boosts, IBoostDescriptionConfig boostDescription)
        {
            for (int i = 0; i < boosts.Count; i++)
            {
                var boostInfo = boosts[i];
                var boostShopListElement = Instantiate(elementPrefab);
                // Passing false keeps the clone's local layout values rather than its world
                // position, so the VerticalLayoutGroup can place it.
                boostShopListElement.transform.SetParent(contentPanel.transform, false);
                boostShopListElement.gameObject.SetActive(true);
                boostShopListElement.Configure(boostInfo, boostDescription.GetDescriptionForType(boostInfo.boostType).icon);
                // boostInfo is declared inside the loop, so each lambda captures the type of its
                // own row.
                boostShopListElement.buyButton.onClick.AddListener(() => onBuyBoostSignal.Dispatch(boostInfo.boostType));
            }
        }
    }
}
