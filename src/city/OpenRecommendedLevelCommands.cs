/*
 * Finds a level to recommend and opens it. Each subclass supplies the candidate node paths and the
 * dialog highlight flags. The base Run ranks the candidates, keeps the ten best and picks one at
 * random. It then tracks the pick, scrolls the city to it with input locked, and opens it through
 * HandleLevelSelectedCommand. The subclass ExecuteAsync overloads store their extra arguments in
 * fields before calling the base ExecuteAsync, because GetNodePaths reads those fields once Run
 * starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	public abstract class BaseOpenRecommendedLevelCommand : BaseAsyncCommand
	{
		[Inject]
		public CityModel _cityModel { protected get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { protected get; set; }

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		[Inject]
		public ICityEngine _cityEngine { private get; set; }

		[Inject]
		public ITrackingService _trackingService { private get; set; }

		private ShowMeButtonFlowTrackingData _showMeButtonFlowTrackingData;

		/// <summary>
		/// The tracking data must be stored before Run starts, because Run reads the field. Null is
		/// allowed and skips tracking.
		/// </summary>
		public Coroutine ExecuteAsync(ShowMeButtonFlowTrackingData showMeButtonFlowTrackingData)
		{
			this._showMeButtonFlowTrackingData = showMeButtonFlowTrackingData;
			return _coroutineRunner.StartRoutine(Run());
		}

		protected abstract List<NodePath> GetNodePaths();

		protected abstract StartLevelDialogHighlightData GetDialogHighlights();

		protected IEnumerator Run()
		{
			List<NodePath> examinedNodes = GetNodePaths();

			// An empty list ends the flow with a warning. This also means the random pick below
			// always has at least one candidate.
			if (examinedNodes.Count == 0)
			{
				SBDebug.LogWarning("Could not find levels with resources/builders", "Type: " + GetType().Name);
				yield break;
			}

			examinedNodes.Sort(CompareNodeByCompletionAndLevel);
			// Keeps at most the 10 highest-ranked candidates; the recommendation is picked at
			// random from these.
			examinedNodes = examinedNodes.GetRange(0, Math.Min(10, examinedNodes.Count));

			// Random.Range with int bounds excludes the upper bound, so the index stays inside the
			// kept list.
			NodePath recommendedLevel = examinedNodes[UnityEngine.Random.Range(0, examinedNodes.Count)];
			if(_showMeButtonFlowTrackingData != null)
			{
				_showMeButtonFlowTrackingData.LevelName = new TierPath(recommendedLevel, _cityModel.GetCurrentTier(recommendedLevel)).ToFormattedId();
				_trackingService.TrackShowMeButton(_showMeButtonFlowTrackingData);
			}

			//scroll to level
			BlockInputToken blockInputToken = _blockInputEngine.LockInput("Scroll to recommended level");
			yield return _cityEngine.FocusOnLevelNode(recommendedLevel, 0.5f);
			// Input is locked only for the 0.5 s scroll and is released before the level dialog
			// opens.
			_blockInputEngine.UnlockInput(blockInputToken);

			yield return _commandFactory.Get<HandleLevelSelectedCommand>().ExecuteAsync(recommendedLevel, GetDialogHighlights(), _showMeButtonFlowTrackingData);
		}

		private int CompareNodeByCompletionAndLevel(NodePath node1, NodePath node2)
		{
			int rank1 = GetNodeRank(node1);
			int rank2 = GetNodeRank(node2);
			// The arguments are swapped, so the sort is descending and the highest rank comes
			// first.
			return rank2.CompareTo(rank1);
		}

		/// <summary>
		/// Rank is 10000 when the node is off the main branch, plus highestBeatenTier*1000, plus
		/// 1000 minus the level number (floored at 0). For example, main-branch level 5 never
		/// beaten scores 995, the same level with tier 2 beaten scores 2995, and side-branch level
		/// 3 never beaten scores 10997.
		/// </summary>
		private int GetNodeRank(NodePath node)
		{
		    var cityProgress = _userDataModel.progress.GetCurrentCityProgress();
			var levelProgress = cityProgress.GetLevelProgress(node);
			int levelScore = Math.Max(0, 1000 - node.level);
			int rank = !node.IsOnTheMainBranch() ? 10000 : 0;
			int tierScore = levelProgress == null ? 0 : levelProgress.highestBeatenTier;
			rank += tierScore * 1000;
			rank += levelScore;
			return rank;
		}
	}

	public class OpenRecommendedLevelForDailyChallengeCommand : BaseOpenRecommendedLevelCommand
	{
		protected override List<NodePath> GetNodePaths()
		{
			DailyChallengeModel dailyChallengeModel = _userDataModel.GetInventory().GetDailyChallengeModel();

			if (!dailyChallengeModel.IsActive())
			{
				return new List<NodePath>();
			}

			// Copies the model's list, so the later Sort and GetRange leave remainingNodes
			// untouched.
			return new List<NodePath>(dailyChallengeModel.remainingNodes);
		}

		protected override StartLevelDialogHighlightData GetDialogHighlights()
		{
			return new StartLevelDialogHighlightData { dailyChallenge = true };
		}
	}

	public class OpenRecommendedLevelForMissingBuildersCommand : BaseOpenRecommendedLevelCommand
	{
		private IBuildersDependentConfig _missingBuildersConfig;

		/// <summary>
		/// The config must be set before the base ExecuteAsync runs, because GetNodePaths
		/// dereferences it.
		/// </summary>
		public Coroutine ExecuteAsync(IBuildersDependentConfig missingBuildersConfig, ShowMeButtonFlowTrackingData showMeButtonFlowTrackingData)
		{
			_missingBuildersConfig = missingBuildersConfig;
			return ExecuteAsync(showMeButtonFlowTrackingData);
		}

		protected override List<NodePath> GetNodePaths()
		{
			LevelFilter levelFilter = new LevelFilter(_cityModel);

			List<BuilderLocation> builderLocations = _missingBuildersConfig.GetBuilders();
			// Candidates are unlocked levels whose next node is one of the builder locations, or
			// unlocked levels passing IsAnyTierUncollectedBuilderLocation for the same locations.
			levelFilter = levelFilter
				.IsUnlocked()
				.NextIsBuilderLocation(builderLocations)
				.Or()
				.IsUnlocked()
				.IsAnyTierUncollectedBuilderLocation(builderLocations);

			return levelFilter.ToList().ConvertAll(lnc => lnc.path);
		}

		protected override StartLevelDialogHighlightData GetDialogHighlights()
		{
			return new StartLevelDialogHighlightData { builders = true };
		}
	}

	public class OpenRecommendedLevelForMissingResourcesCommand : BaseOpenRecommendedLevelCommand
	{
		private List<Resource.Type> _missingResourceTypes;

		public Coroutine ExecuteAsync(List<Resource.Type> missingResourceTypes, ShowMeButtonFlowTrackingData showMeButtonFlowTrackingData)
		{
			_missingResourceTypes = missingResourceTypes;
			return ExecuteAsync(showMeButtonFlowTrackingData);
		}

		protected override List<NodePath> GetNodePaths()
		{
			LevelFilter levelFilter = new LevelFilter(_cityModel);
			levelFilter = levelFilter.IsUnlocked().HasResourceRewards(_missingResourceTypes);

			List<LevelNodeConfig> levelNodeConfigs = levelFilter.ToList ();

			// When the filter over the whole type list finds nothing, it is widened with one Or
			// branch per missing type, each calling HasResourceRewards with just that type, and
			// the list is rebuilt. An empty type list adds no branch.
			if (levelNodeConfigs.Count == 0)
			{
				foreach (var missingResourceType in _missingResourceTypes)
				{
					levelFilter = levelFilter.Or().IsUnlocked().HasResourceRewards(new List<Resource.Type>{missingResourceType});
				}

				levelNodeConfigs = levelFilter.ToList ();
			}
		    return levelNodeConfigs.ConvertAll(lnc => lnc.path);
		}

		protected override StartLevelDialogHighlightData GetDialogHighlights()
		{
			return new StartLevelDialogHighlightData { resources = _missingResourceTypes };
		}
	}
}
