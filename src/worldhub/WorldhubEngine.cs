/*
 * Builds and drives the world hub's pages. Each miniature is parented into a clone of the hidden
 * page prefab, and the page is appended to both _pages and Pagination, so a page's list position
 * equals its Pagination index. Scroll and lookup methods map a city index to that position, and
 * they do nothing or return null when no page has it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Signals;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class WorldHubEngine : MonoBehaviour, IWorldHubEngine
	{
		public RectTransform content;
		public WorldHubMiniaturePage pagePrefab;

		public CityMiniatureContainer lockedMiniature; 
		public CityMiniatureContainer comingSoonMiniature;
		
		public Pagination pagination;

		public ButtonSignal<int> MiniatureSelectedSignal { get { return _pageSelectedSignal; } }

		private List<WorldHubMiniaturePage> _pages = new List<WorldHubMiniaturePage>();
		private ButtonSignal<int> _pageSelectedSignal = new ButtonSignal<int>();

		private void Awake()
		{
			// The prefab stays inactive as a template, and each clone is activated in
			// AddMiniature.
			pagePrefab.gameObject.SetActive(false);
		}

		public void AddMiniature(CityMiniatureContainer cityMiniature, WorldCityConfig worldCityConfig, bool isInteractable, string masteryText)
		{
			WorldHubMiniaturePage page = Instantiate(pagePrefab);
			page.gameObject.SetActive(true);
			
			page.Setup(worldCityConfig, pagination, isInteractable, masteryText);
			page.AddMiniature(cityMiniature);

			// The lambda captures this page, so each button dispatches its own city index, which
			// Setup takes from cityIndex.
			page.button.onClick.AddListener(() => MiniatureSelectedSignal.Dispatch(page.city));

			_pages.Add(page);
			pagination.AddPage(page.transform);
		}

		public void AddLockedMiniature(WorldCityConfig worldCityConfig)
		{
			CityMiniatureContainer cityMiniature = Instantiate(lockedMiniature);
			cityMiniature.gameObject.SetActive(true);
			// Locked pages use a fresh copy of the locked template, take no clicks, and pass empty
			// mastery text, which hides the mastery panel.
			AddMiniature(cityMiniature, worldCityConfig, false, string.Empty);
		}

		public void AddComingSoonMiniature()
		{
			if (comingSoonMiniature == null)
			{
				throw new UnityException("comingSoonMiniature is null");
			}

			comingSoonMiniature.gameObject.SetActive(true);
			// Reuses the scene object itself and takes the index after the pages added so far:
			// after 3 pages it is 4. The field is then cleared, so a second call throws.
			var worldCityConfig = new WorldCityConfig
			{
				cityId = "ZZ_COMING_SOON",
				cityIndex = _pages.Count + 1,
				cityLocaKey = string.Empty
			};

			AddMiniature(comingSoonMiniature, worldCityConfig, false, string.Empty);
			comingSoonMiniature = null;
		}

		public Coroutine ScrollToMiniature(int city, float snapTimeOverride)
		{
			int pageIndex = GetPageIndex(city);

			if (pageIndex != -1)
			{
				return pagination.ScrollToPage(pageIndex, snapTimeOverride);
			}
			
			return null;
		}

		public void ScrollToMiniatureNoAnimation(int city)
		{
			int pageIndex = GetPageIndex(city);

			if (pageIndex != -1)
			{
				pagination.ScrollToPageNoAnimation(pageIndex);
			}
		}

		public RectTransform RectTransformOfMiniature(int city)
		{
			WorldHubMiniaturePage page = _pages.Find(p => p.city == city);
			if (page != null)
			{
				return page.miniatureContainerTransform;
			}

			return null;
		}

		private int GetPageIndex(int city)
		{
			return _pages.FindIndex(p => p.city == city);
		}

	}
}
