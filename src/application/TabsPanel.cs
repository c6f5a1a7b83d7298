/*
 * Tab strip that shows one ShopTab at a time. Each entry pairs a panel with its on marker and off
 * button, and clicking an off button shows that entry. The shared buy-coins button is interactable
 * only on tabs that require it, and pressing it switches to the coins tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
	public class TabsPanel : MonoBehaviour
	{
		[System.Serializable]
		public class TabsPanelEntry
		{
			public ShopTab panel;

			public RectTransform tabOn;

			public Button tabOff;

			public bool isBuyCoinButtonRequired;
		}

		public BuyCoinsButton buyCoinsButton;

		/// <summary>
		/// Index into tabs of the coins entry; ShowCoinsTab throws if it is out of range.
		/// </summary>
		public int coinShopTab;

		public List<TabsPanelEntry> tabs = new List<TabsPanelEntry>();

		private void Awake()
		{
			for(int i = 0; i < tabs.Count; i++)
			{
				// A fresh local on each iteration, so each listener shows its own entry rather
				// than the last one.
				TabsPanelEntry tab = tabs[i];
				tab.tabOff.AddClickListener(() => ShowTab(tab));
			}
			buyCoinsButton.buyButtonPressedSignal.AddListener(HandleBuyCoinsButtonPressed);
		}

		public void ShowCoinsTab()
		{
			ShowTab(tabs[coinShopTab]);
		}

		private void ShowTab(TabsPanelEntry tab)
		{
			foreach(TabsPanelEntry entry in tabs)
			{
				// Entries are compared by reference, so exactly the passed entry is shown and
				// every other one is hidden.
				SetTabVisible(entry, entry == tab);
			}
			SetBuyCoinsButtonActive(tab.isBuyCoinButtonRequired);
		}

		private void SetTabVisible(TabsPanelEntry tab, bool isVisible)
		{
			tab.panel.gameObject.SetActive(isVisible);
			tab.tabOn.gameObject.SetActive(isVisible);
			tab.tabOff.gameObject.SetActive(!isVisible);
		}

		private void SetBuyCoinsButtonActive(bool interactable)
		{
			buyCoinsButton.buyButton.interactable = interactable;
		}

		private void HandleBuyCoinsButtonPressed()
		{
			ShowCoinsTab();
		}
	}
}
