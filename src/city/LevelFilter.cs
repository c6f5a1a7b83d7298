/*
 * Builds a list of level nodes through a chain of filters, each narrowing a working set and
 * returning the same instance so calls can be chained. The working set starts as every level node
 * in the model's city config. Or sets aside the current survivors as picked and restarts from all
 * levels not yet picked, so the filters after it form an alternative group. ToList returns the
 * picked levels first, then whatever remains in the working set.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city.config;
using System.Linq;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
	public class LevelFilter
	{
		private readonly CityModel _cityModel;
		/// <summary>
		/// Shrinks with each filter call; Or resets it.
		/// </summary>
		private List<LevelNodeConfig> _workingSet;
		/// <summary>
		/// Holds the levels that survived earlier groups before Or; they are never filtered again.
		/// </summary>
		private readonly List<LevelNodeConfig> _pickedLevels = new List<LevelNodeConfig> ();

		public LevelFilter (CityModel cityModel)
		{
			_cityModel = cityModel;
			_workingSet = new List<LevelNodeConfig> (_cityModel.cityConfig.levelNodes);
		}

		public List<LevelNodeConfig> ToList ()
		{
			var result = new List<LevelNodeConfig> ();
			result.AddRange (_pickedLevels);
			result.AddRange (_workingSet);
			return result;
		}

		public LevelFilter IsUnlocked ()
		{
			_workingSet = _workingSet.FindAll (l => _cityModel.IsLevelUnlocked (l.path));
			return this;
		}

		public LevelFilter Played ()
		{
			_workingSet = _workingSet.FindAll (l => {
				var path = l.path;
				int beatenTiers = _cityModel.GetTiersBeaten (path);
				return beatenTiers > 0;
			});
			return this;
		}

		public LevelFilter NotMastered ()
		{
			_workingSet = _workingSet.FindAll (l => {
				var path = l.path;
				return !_cityModel.GetIfAllTiersAreBeaten (path);
			});
			return this;
		}

		public LevelFilter HasNoUncollectedBeaver ()
		{
			_workingSet = _workingSet.FindAll (l => {
				var path = l.path;
				// Only the current tier is checked, so an uncollected builder on a later tier does
				// not exclude the level.
				int currentTier = _cityModel.GetCurrentTier (path);
				var builderOnTier = _cityModel.GetUncollectedBuilderAtTier (new TierPath (path, currentTier));
				var builderOnTierExists = builderOnTier != null && builderOnTier.type != BuildingType.None;
				return !builderOnTierExists;
			});
			return this;
		}

		public LevelFilter HasResourceRewards (List<Resource.Type> resourceTypes)
		{
			_workingSet = _workingSet.FindAll ((l) => {
				var path = l.path;
				int tier = _cityModel.GetCurrentTier (path);
				var resTypes = _cityModel.GetResourceRewards (new TierPath (path, tier));
				// A level stays only if its current tier rewards every requested type; an empty
				// request keeps all levels.
				foreach (var resourceType in resourceTypes) {
					if (!resTypes.Contains (resourceType)) {
						return false;
					}
				}
				return true;
			});
			return this;
		}

		public LevelFilter NextIsBuilderLocation (List<BuilderLocation> builderLocations)
		{
			_workingSet = _workingSet.FindAll (l => {
				var path = l.path;
				int tier = _cityModel.GetCurrentTier (path);
				foreach (var b in builderLocations) {
					if (b.tierPath.nodePath == path && b.tierPath.tier == tier) {
						return true;
					}
				}
				return false;
			});
			return this;
		}

		public LevelFilter IsAnyTierUncollectedBuilderLocation (List<BuilderLocation> builderLocations)
		{
			_workingSet = _workingSet.FindAll (l => {
				var path = l.path;
				int tier = _cityModel.GetCurrentTier (path);
				foreach (var b in builderLocations) {
					// Unlike NextIsBuilderLocation, a builder location at the current tier or any
					// later tier keeps the level.
					if (b.tierPath.nodePath == path && b.tierPath.tier >= tier) {
						return true;
					}
				}
				return false;
			});
			return this;
		}

		public LevelFilter Or ()
		{
			_pickedLevels.AddRange (_workingSet);
			_workingSet = new List<LevelNodeConfig> (_cityModel.cityConfig.levelNodes);
			_workingSet.RemoveAll (l => _pickedLevels.Contains (l));
			return this;
		}

		public LevelFilter Shuffle ()
		{
			var count = _workingSet.Count;
			var last = count;
			// Fisher–Yates shuffle: Random.Range with integer bounds excludes the maximum, so the
			// swap partner comes from 0..last inclusive. Only the working set is shuffled; picked
			// levels keep their order.
			while (last > 1) {
				last--;

				var random = Random.Range (0, last + 1);
				var node = _workingSet [random];
				_workingSet [random] = _workingSet [last];
				_workingSet [last] = node;
			}
			return this;
		}
	}

}
