/*
 * Answers questions about one city's levels, tiers, buildings and builders by combining the city
 * configuration with the player's city progress, tutorial state, balancing data and inventory.
 * Setup must run before any query, since the constructor stores nothing and every lookup reads the
 * references Setup supplies. The only write path is ModifyCity, which hands a transaction the
 * config and progress and then drops cached resource totals. Many queries build on each other:
 * unlock checks consult building state, reward checks consult tier progress, and builder counts
 * reuse the per-tier uncollected-builder check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public class CityModel
	{
		private CityProgress _cityProgress;
		private TutorialsProgress _tutorialsProgress;
		private BalancingGeneralConfig _balancingGeneralConfig;
		private UserInventory _userInventory;
		private ContentOverridesConfig _contentOverridesConfig;
		public int city;

		public CityModel ()
		{
		}

		public CityConfig cityConfig { get; private set; }

		/// <summary>
		/// Must be called before any other member, because every query reads the config and
		/// progress objects stored here.
		/// </summary>
		public void Setup (
			CityConfig cityConfig,
			CityProgress cityProgress,
			TutorialsProgress tutorialsProgress,
			BalancingGeneralConfig balancingGeneralConfig,
			UserInventory userInventory,
            ContentOverridesConfig contentOverridesConfig)
		{
			this.cityConfig = cityConfig;
			_cityProgress = cityProgress;
			_tutorialsProgress = tutorialsProgress;
			_balancingGeneralConfig = balancingGeneralConfig;
			_userInventory = userInventory;
            _contentOverridesConfig = contentOverridesConfig;
		}

		public void ModifyCity (BaseCityTransaction transaction, Dictionary<string, object> trackingData)
		{
			// The transaction works directly on the progress object, so the cached resources are
			// invalidated afterwards; the next GetResources call then reflects the change instead
			// of an older total.
			transaction.Execute (cityConfig, _cityProgress, trackingData);
			_cityProgress.InvalidateCachedResources ();
		}

		public ResourceCollection GetResources ()
		{
			return _cityProgress.GetResources ();
		}

		public CityBranchRootConfig GetBranchRootConfig (int branch)
		{
			// Throws rather than returning null, so callers such as GetDailyChallengeLevels depend
			// on a root existing for the requested branch.
			CityBranchRootConfig rootConfig = cityConfig.branchRoots.Find ((rc) => rc.branch == branch);
			if (rootConfig == null) {
				throw new UnityException ("Could not find rootConfig for branch: " + branch);
			}

			return rootConfig;
		}

		public bool IsNodePathBranchRoot (NodePath nodePath, out int branch)
		{
			// The out parameter reports which branch starts at nodePath; it is 0 when the path is
			// not a branch root.
			CityBranchRootConfig rootConfig = cityConfig.branchRoots.Find ((root) => root.root == nodePath);
			if (rootConfig == null) {
				branch = 0;
				return false;
			} else {
				branch = rootConfig.branch;
				return true;
			}
		}

		public bool IsLevelUnlocked (NodePath nodePath)
		{
			// Level 1 of the main branch has no parent to check and is unlocked from the start.
			if (nodePath.IsOnTheMainBranch () && nodePath.level == 1) {
				return true;
			}

			NodePath parentPath = cityConfig.GetParentToNode (nodePath);
			// A monument or roadblock on the parent gates the child, so the building there must
			// also exist. For example, if the parent level has progress but its roadblock is
			// unbuilt, the child stays locked.
			BaseCityNodeConfig blockingNode = GetBlockingNodeAt (parentPath);
			if (blockingNode != null) {
				bool isParentBuilt = IsBuildingBuilt (parentPath);
				if (!isParentBuilt) {
					return false;
				}
			}
			// Otherwise the child unlocks once its parent level has any progress record.
			return _cityProgress.GetLevelProgress (parentPath) != null;
		}

		public int GetTiersBeaten (NodePath nodePath)
		{
			LevelProgress levelProgress = _cityProgress.GetLevelProgress (nodePath);
            return levelProgress == null ? 0 : levelProgress.highestBeatenTier;
		}

		public int GetCurrentTier (NodePath nodePath)
		{
			LevelNodeConfig configAtNodePath = cityConfig.GetLevelNodeConfig (nodePath);
			LevelProgress levelProgress = _cityProgress.GetLevelProgress (nodePath);
			int possibleTiers = configAtNodePath.tiers.Count;
			if (levelProgress == null) {
				// No progress means nothing has been beaten yet, so play starts at tier 1.
				return 1;
			}
			// Returns the next tier to play, capped at the last tier. With 3 tiers, having beaten
			// 1 gives 2, and having beaten 3 gives min(4, 3) = 3.
			return Mathf.Min (levelProgress.highestBeatenTier + 1, possibleTiers);
		}

		public List<Resource.Type> GetResourceRewards (TierPath tierPath)
		{
			List<Resource.Type> rewards = new List<Resource.Type> ();
			LevelNodeConfig node = cityConfig.GetLevelNodeConfig (tierPath.nodePath);
			// Tiers are 1-based in TierPath but 0-based in the list, hence tier - 1.
			ResourceRewards resourceRewards = node.tiers [tierPath.tier - 1].resourceRewards;

			// An override set for this tier replaces the configured rewards entirely rather than
			// merging with them.
			if (_contentOverridesConfig != null) {
				LevelTierOverrides overrides = _contentOverridesConfig.GetLevelTierOverridesAtPath (tierPath);
				if (overrides != null && overrides.resourceRewards != null) {
					resourceRewards = overrides.resourceRewards;
				}
			}

			foreach (ResourceColorGroupMapping resourceColorMapping in resourceRewards.mappings) {
				// Only resource types that actually drop something count as rewards; mappings with
				// zero or negative amounts are skipped.
				if (resourceColorMapping.resourcesPerDroppedBubble > 0) {
					rewards.Add (resourceColorMapping.resourceType);
				}
			}
			return rewards;
		}

		public bool GetIfAllTiersAreBeaten (NodePath nodePath)
		{
			LevelNodeConfig configAtNodePath = cityConfig.GetLevelNodeConfig (nodePath);
			LevelProgress levelProgress = _cityProgress.GetLevelProgress (nodePath);
			int tiersInConfig = configAtNodePath.tiers.Count;
			if (levelProgress == null) {
				return false;
			}
			// True only when the highest beaten tier equals the configured tier count.
			return levelProgress.highestBeatenTier == tiersInConfig;
		}

		public LevelTierRewards GetPotentialOneTimeRewards (NodePath nodePath)
		{
			LevelProgress levelProgress = _cityProgress.GetLevelProgress (nodePath);
			bool isTierFeatureUnlocked = IsFeatureUnlocked (UnlockableFeatures.TIERS);
			bool allTiersAreBeaten = GetIfAllTiersAreBeaten (nodePath);
			// The checks run in a set order. An unplayed level offers tier 1 rewards and a fully
			// beaten one offers none. While the tiers feature is locked, a level beaten once also
			// offers none. Otherwise the next tier's rewards are returned; for example, with 2
			// tiers beaten, tier 3 rewards are returned.
			if (levelProgress == null) {
				return _balancingGeneralConfig.GetOneTimeRewardsByTier (1);
			}
			if (allTiersAreBeaten) {
				return null;
			}
			if (!isTierFeatureUnlocked && levelProgress.highestBeatenTier == 1) {
				return null;
			}
			return _balancingGeneralConfig.GetOneTimeRewardsByTier (levelProgress.highestBeatenTier + 1);
		}

		public NodePath GetLastUnlockedMainBranchLevelPath ()
		{
			NodePath lastNodePath = new NodePath ();
			foreach (LevelNodeConfig lvl in cityConfig.levelNodes) {
				// Keeps the unlocked main-branch level with the largest level number; if none
				// qualifies, the default-constructed path is returned.
				if (lvl.path.IsOnTheMainBranch () && IsLevelUnlocked (lvl.path) && lvl.path.level > lastNodePath.level) {
					lastNodePath = lvl.path;
				}
			}
			return lastNodePath;
		}

		public NodePath GetNextLevelNode (NodePath currentPath)
		{
			// Only the level number changes, and the result is used only if the config has a level
			// node at that path.
			NodePath nextLevelPath = new NodePath (currentPath.city, currentPath.branch, currentPath.level + 1);
			if (cityConfig.GetLevelNodeConfig (nextLevelPath) != null) {
				return nextLevelPath;
			}
			return new NodePath (0, 0, 0); // not existing path as a failback
		}

		public NodePath GetPreviousLevelNode (NodePath currentPath)
		{
			NodePath previousLevelPath = new NodePath (currentPath.city, currentPath.branch, currentPath.level - 1);
			if (cityConfig.GetLevelNodeConfig (previousLevelPath) != null) {
				return previousLevelPath;
			}
			return new NodePath (0, 0, 0); // not existing path as a failback
		}

		public List<NodePath> GetDailyChallengeLevels ()
		{
			// Levels are returned only when the active daily challenge belongs to this model's
			// city, identified through the root of branch 1; otherwise the list is empty.
			if (_userInventory.dailyChallengeModel.city == GetBranchRootConfig (1).root.city && _userInventory.dailyChallengeModel.IsActive ()) {
				return _userInventory.dailyChallengeModel.remainingNodes;
			}
			return new List<NodePath> ();
		}

		public int GetDailyChallengeItemType ()
		{
			return _userInventory.dailyChallengeModel.objective;
		}

		public NodePath GetLastNodeInBranch (int branch)
		{
			NodePath lastNodePath = new NodePath ();
			// Unlike the main-branch search above, unlock state is ignored here: the highest
			// configured level in the branch wins.
			foreach (LevelNodeConfig lvl in cityConfig.levelNodes) {
				if (lvl.path.branch == branch && lvl.path.level > lastNodePath.level) {
					lastNodePath = lvl.path;
				}
			}
			return lastNodePath;
		}

		public BuildingProgress GetBuildingProgress (NodePath nodePath)
		{
			return _cityProgress.GetBuildingProgress (nodePath);
		}

		public bool IsBuildingUnlocked (NodePath nodePath)
		{
			// A building counts as unlocked as soon as the level at the same path has progress,
			// whether or not it is built.
			return _cityProgress.GetLevelProgress (nodePath) != null;
		}

		public bool IsBuildingBuilt (NodePath nodePath)
		{
			BuildingProgress buildingProgress = _cityProgress.GetBuildingProgress (nodePath);
			return buildingProgress != null;
		}

		public bool IsBuildingEndOfCity (NodePath nodePath)
		{
			// Only main-branch paths can end the city. The path qualifies when no monument has a
			// higher level number and a monument sits at this exact path; for example, with
			// monuments at levels 5 and 10, only level 10 is the end.
			if (nodePath.branch != 1) {
				return false;
			}
			var config = cityConfig.monuments;
			foreach (var level in config) {
				if (level.path.level > nodePath.level) {
					return false;
				}
			}
			var node = cityConfig.GetMonumentNodeConfig (nodePath);
			if (node != null) {
				return true;
			}

			return false;
		}

		public BaseCityNodeConfig GetBlockingNodeAt (NodePath nodePath)
		{
			// Monuments take precedence over roadblocks when both sit at one path.
			var monumentNodeConfig = cityConfig.GetMonumentNodeConfig (nodePath);
			if (monumentNodeConfig != null) {
				return monumentNodeConfig;
			}
			return cityConfig.GetRoadblockNodeConfig (nodePath);
		}

		public IBuildersDependentConfig GetBuildersDependentNodeAt (NodePath nodePath)
		{
			// Checks restaurant, then roadblock, then factory, and returns the first config found.
			var restaurantNodeConfig = cityConfig.GetRestaurantNodeConfig (nodePath);
			if (restaurantNodeConfig != null) {
				return restaurantNodeConfig;
			}
			var roadNodeConfig = cityConfig.GetRoadblockNodeConfig (nodePath);
			if (roadNodeConfig != null) {
				return roadNodeConfig;
			}
			return cityConfig.GetFactoryNodeConfig (nodePath);
		}

		public BuildingType GetBuildingType (NodePath nodePath)
		{
			// The first match wins, so a path with more than one kind of building reports the
			// earliest kind in this order.
			if (cityConfig.GetMonumentNodeConfig (nodePath) != null) {
				return BuildingType.Monument;
			}
			if (cityConfig.GetRestaurantNodeConfig (nodePath) != null) {
				return BuildingType.Restaurant;
			}
			if (cityConfig.GetRoadblockNodeConfig (nodePath) != null) {
				return BuildingType.Roadblock;
			}
			if (cityConfig.GetTraderNodeConfig (nodePath) != null) {
				return BuildingType.Trader;
			}
			if (cityConfig.GetFactoryNodeConfig (nodePath) != null) {
				return BuildingType.Factory;
			}

			return BuildingType.None;
		}

		public List<NodePath> GetBuildingsPaths ()
		{
			List<NodePath> resultPaths = new List<NodePath> ();
			// Paths are grouped by building kind in this order, not sorted.
			resultPaths.AddRange (cityConfig.monuments.ConvertAll ((MonumentNodeConfig config) => config.path));
			resultPaths.AddRange (cityConfig.restaurants.ConvertAll ((RestaurantNodeConfig config) => config.path));
			resultPaths.AddRange (cityConfig.roadblocks.ConvertAll ((RoadblockNodeConfig config) => config.path));
			resultPaths.AddRange (cityConfig.traders.ConvertAll ((TraderNodeConfig config) => config.path));
			resultPaths.AddRange (cityConfig.factories.ConvertAll ((FactoryNodeConfig config) => config.path));
			return resultPaths;
		}

		public string GetBuildingIdentifier (NodePath nodePath)
		{
			BuildingType buildingType = GetBuildingType (nodePath);
			switch (buildingType) {
			case BuildingType.Monument:
				return cityConfig.GetMonumentNodeConfig (nodePath).name;
			case BuildingType.Roadblock:
				return cityConfig.GetRoadblockNodeConfig (nodePath).name;
			case BuildingType.Restaurant:
				return cityConfig.GetRestaurantNodeConfig (nodePath).name;
			case BuildingType.Factory:
				return cityConfig.GetFactoryNodeConfig (nodePath).name;
			case BuildingType.Trader:
				// Traders are identified by a fixed string rather than by a config name.
				return "trader";
			default:
				// Paths without a building log an error and return an empty identifier instead of
				// throwing.
				SBDebug.LogError ("Trying to get name/identifier of building for " + buildingType + " in nodepath: " + nodePath.ToString ());
				return string.Empty;
			}
		}

		public bool IsValidFactoryUpgradeTier (int tierIndex, Resource.Type type)
		{
			return _balancingGeneralConfig.IsValidFactoryUpgradeTier (tierIndex, type);
		}

		public FactoryUpgradeTier GetFactoryUpgradeTier (int tierIndex, Resource.Type type)
		{
			return _balancingGeneralConfig.GetFactoryUpgradeTier (tierIndex, type);
		}

		public List<FactoryUpgradeTier> GetFactoryUpgradeTiers (Resource.Type type)
		{
			return _balancingGeneralConfig.GetFactoryUpgradeTiers (type);
		}

		public Resource.Type GetFactoryResourceType (NodePath path)
		{
			BuildingProgress factoryProgress = _cityProgress.GetBuildingProgress (path);
			// Only a built factory carries a resource type; anything else throws.
			if (factoryProgress == null || factoryProgress.factoryProgress == null) {
				throw new UnityException ("Factory is not built, cannot get resource type");
			}
			return factoryProgress.factoryProgress.resourceType;
		}

		public BuilderTierConfig GetUncollectedBuilderOnAnyTier (NodePath nodePath)
		{
			LevelNodeConfig node = cityConfig.GetLevelNodeConfig (nodePath);
			// Scans tiers from 1 upward and returns the lowest-tier builder that is still
			// uncollected, or null.
			for (int i = 1; i <= node.tiers.Count; i++) {
				var tierPath = new TierPath (nodePath, i);
				var builder = GetUncollectedBuilderAtTier (tierPath);
				if (builder != null) {
					return builder;
				}
			}
			return null;
		}

		public BuilderTierConfig GetUncollectedBuilderAtTier (TierPath tierPath)
		{
			int tiersBeaten = GetTiersBeaten (tierPath.nodePath);
			LevelNodeConfig node = cityConfig.GetLevelNodeConfig (tierPath.nodePath);
			BuilderTierConfig builder = node.tiers [tierPath.tier - 1].builder;
			// A builder counts as collected once its tier is beaten. For example, with 2 tiers
			// beaten, a builder on tier 3 is returned and one on tier 2 is not.
			if (builder != null && builder.type != BuildingType.None && tierPath.tier > tiersBeaten) {
				return builder;
			}
			return null;
		}

		public int GetAmountOfBuildersCollectedForBuilding (NodePath nodePath)
		{
			var collectedBuilders = 0;
			var buildersDependentConfig = GetBuilderDependentConfig (nodePath);

			if (buildersDependentConfig != null) {
				var builders = buildersDependentConfig.GetBuilders ();
				foreach (var builder in builders) {
					// The tier path is rebuilt from the building's city and branch plus the
					// builder's own level and tier, so builders are looked up on the building's
					// branch.
					var builderTierPath = new TierPath (nodePath.city, nodePath.branch, builder.tierPath.Level, builder.tierPath.tier);
					if (GetUncollectedBuilderAtTier (builderTierPath) == null) {
						collectedBuilders++;
					}
				}
			} else {
				// Throws when no building at the path depends on builders; the needed-count and
				// has-enough checks throw the same way.
				throw new UnityException ("There's no building at " + nodePath + " which requires builders!");
			}

			return collectedBuilders;
		}

		public int GetAmountOfBuildersNeededForBuilding (NodePath nodePath)
		{
			var buildersDependentConfig = GetBuilderDependentConfig (nodePath);

			if (buildersDependentConfig != null) {
				return buildersDependentConfig.GetBuilders ().Count;
			}
			throw new UnityException ("There's no building at " + nodePath + " which requires builders!");
		}

		public bool HasEnoughBuildersForBuilding (NodePath nodePath)
		{
			var collectedBuilders = GetAmountOfBuildersCollectedForBuilding (nodePath);
			var requiredBuilders = GetAmountOfBuildersNeededForBuilding (nodePath);

			return collectedBuilders >= requiredBuilders;
		}

		public IBuildersDependentConfig GetBuilderDependentConfig (NodePath nodePath)
		{
			// Matches on path equality and gives null when no builder-dependent config has this
			// path.
			return cityConfig.GetBuilderDependentConfigs ().Find ((config) => config.GetPath () == nodePath);
		}

		public bool IsFeatureUnlocked (string feature)
		{
			// Features and tutorials are tracked by string name in the tutorials progress.
			return _tutorialsProgress.featuresUnlocked.Contains (feature);
		}

		public bool IsTutorialCompleted (string tutorial)
		{
			return _tutorialsProgress.tutorialsCompleted.Contains (tutorial);
		}
	}
}
