/*
 * Logged-in panel that shows a ranked list of highscores, from the player and from friends, for
 * the level given in the score data. Each frame, Update builds the player's item once the player
 * data exists and the friend items once friend progress has loaded. SortList then orders all items
 * by score, writes their places and positions the placeholder slots. When the list can scroll,
 * ScrollToPlayer moves the view to the player's entry. The ranking works only on items that were
 * actually created, so friends without a score for that level never appear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class FacebookLoggedInFriendListPanel : FacebookLoggedInPanel
	{
		public ScrollRect scrollRect;
		public RectTransform friendItemContainer;
		public FacebookScoreListItem friendItemPrefab;
		public FacebookScoreListItem playerItemPrefab;
		public List<RectTransform> placeholderItems;
		
		/// <summary>
		/// Holds only the friend items; the player item is kept separately so it can be told apart
		/// when scores tie.
		/// </summary>
		private readonly List<FacebookScoreListItem> _friendItems = new List<FacebookScoreListItem>();
		private FacebookScoreListItem _playerItem;
		private IImageCacheService _imageCacheService;
		/// <summary>
		/// Once set, the friend list is never rebuilt, even if friend progress changes later while
		/// this panel exists.
		/// </summary>
		private bool _hasAddedFriendItems;

		/// <summary>
		/// Position of the player within the sorted list; -1 when there is no player item.
		/// </summary>
		private int _playerIndex;

		protected override void OnConfigure()
		{
			base.OnConfigure();

			_imageCacheService = FindObjectOfType<ImageCacheService>();
		}

		private void Update()
		{
			var dataProvider = FacebookUIDataProvider;
			if (dataProvider.facebookService.LoginState == LoginState.LoggedIn)
			{
				// If the level path is invalid or the city has no progress, no item is made, so
				// this check runs again on every frame.
				if (_playerItem == null)
				{
					var dataProvider1 = FacebookUIDataProvider;
					if (dataProvider1.facebookModel.playerData != null)
					{		
						CreatePlayerItem();
						SortList();
					}
				}

				if (!_hasAddedFriendItems)
				{		
					var dataProvider1 = FacebookUIDataProvider;
					if (dataProvider1.facebookModel.friendProgressDataList.Count > 0)
					{
						// Any old friend items are destroyed first, so a rebuild never leaves
						// duplicates.
						CleanUpFriendItems();
						BuildFriendList();
						SortList();

						_hasAddedFriendItems = true;

						ScrollToPlayer();
					}
				}
			}
		}

		/// <summary>
		/// Does nothing unless SortList turned on horizontal scrolling, which happens only with
		/// more than 4 items.
		/// </summary>
		private void ScrollToPlayer()
		{
			if(!scrollRect.horizontal)
				return;

			LayoutRebuilder.ForceRebuildLayoutImmediate(friendItemContainer);

			// Maps the rank to a scroll fraction: with the player at index 2 and 4 friend items,
			// the position is 2/4 = 0.5. The layout is rebuilt first so the fraction applies to
			// the current content size.
			float normalizedPosition = (float)_playerIndex / (float)_friendItems.Count;
			scrollRect.horizontalNormalizedPosition = normalizedPosition;
		}

		private void BuildFriendList()
		{
			foreach (var facebookUserProgressData in FacebookUIDataProvider.facebookModel.friendProgressDataList)
			{
				CreateFriendItem(facebookUserProgressData);
			}
		}

		private void CreateFriendItem(FacebookUserProgressData facebookUserProgressData)
		{
			var dataProvider = FacebookUIDataProvider;
			var nodePath = dataProvider.scoreData.nodePath;
			// Friends are left out unless the level path is valid and they have progress for both
			// the city and the level.
			if (nodePath.IsValid())
			{
				var cityProgress = facebookUserProgressData.Progress.GetCityProgress(nodePath.city);
				if (cityProgress != null)
				{
					var levelProgress = cityProgress.GetLevelProgress(nodePath);
					if(levelProgress != null)
					{
						var newItem = Instantiate(friendItemPrefab);
						newItem.transform.SetParent(friendItemContainer, false);
						newItem.profilePicture.Configure(_imageCacheService);
						newItem.SetupFromUserData(facebookUserProgressData.FacebookUserData, levelProgress.highscore, false);
						_friendItems.Add(newItem);
					}
				}
			}
		}

		private void CreatePlayerItem()
		{
			var dataProvider = FacebookUIDataProvider;
			var nodePath = dataProvider.scoreData.nodePath;
			if (nodePath.IsValid())
			{
				var dataProvider1 = FacebookUIDataProvider;
				var cityProgress = dataProvider1.userDataModel.progress.GetCityProgress(nodePath.city);
				if (cityProgress != null)
				{
					_playerItem = Instantiate(playerItemPrefab);
					_playerItem.transform.SetParent(friendItemContainer, false);
					_playerItem.profilePicture.Configure(_imageCacheService);

					// Unlike friends, the player is always shown once the city has progress, with
					// a score of 0 if the level has not been played.
					var levelProgress = cityProgress.GetLevelProgress(nodePath);
					if (levelProgress != null)
					{
						_playerItem.SetupFromUserData(FacebookUIDataProvider.facebookModel.playerData,
							levelProgress.highscore, true);
					}
					else
					{
						_playerItem.SetupFromUserData(FacebookUIDataProvider.facebookModel.playerData,
							0, true);
					}
				}
			}
		}

		private void CleanUpFriendItems()
		{
			foreach (var friendItem in _friendItems)
			{
				Destroy(friendItem.gameObject);
			}

			_friendItems.Clear();
		}

		private void SortList()
		{
			// Setup sorting items
			var sortItems = new List<FacebookScoreListItem>();
			sortItems.AddRange(_friendItems);
			if (_playerItem)
			{
				sortItems.Add(_playerItem);
			}

			// Sort items and find the player index
			sortItems.Sort(CompareItemsDescending);
			_playerIndex = sortItems.FindIndex(x => x.isPlayer);

			// Placeholders 0 and 3 show for fewer than 3 items and placeholders 1 and 2 for fewer
			// than 5, padding a short list. For example, 2 items show all four placeholders, 3 or
			// 4 items show only 1 and 2, and 5 or more show none.
			UpdatePlaceholderItem(placeholderItems[0], sortItems.Count < 3, 0);
			UpdatePlaceholderItem(placeholderItems[1], sortItems.Count < 5, 0);

			for (int i = 0; i < sortItems.Count; i++)
			{
				// Items start at sibling index 2, which leaves the first two slots to the leading
				// placeholders; places are 1-based, so the top score is place 1.
				sortItems[i].transform.SetSiblingIndex(i + 2);
				sortItems[i].SetPlace(i+1);
			}

			UpdatePlaceholderItem(placeholderItems[2], sortItems.Count < 5, sortItems.Count + 2);
			UpdatePlaceholderItem(placeholderItems[3], sortItems.Count < 3, sortItems.Count + 2);

			scrollRect.horizontal = sortItems.Count > 4;
		}

		private void UpdatePlaceholderItem(RectTransform placeholderItem, bool isVisible, int siblingIndex)
		{
			placeholderItem.gameObject.SetActive(isVisible);
			placeholderItem.SetSiblingIndex(siblingIndex);
		}

		/// <summary>
		/// Comparison for a descending sort: the score comparison is negated, so 900 sorts before
		/// 500. On equal scores the player item is put first.
		/// </summary>
		private int CompareItemsDescending(FacebookScoreListItem a, FacebookScoreListItem b)
		{
			var resultScore = a.Score.CompareTo(b.Score) * -1;
			if (resultScore == 0)
			{
				if (a == _playerItem)
					resultScore = -1;
				if (b == _playerItem)
					resultScore = 1;
			}
			return resultScore;
		}
	}
}
