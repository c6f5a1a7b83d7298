/*
 * Handles a finished gameplay result by locking the next level again in the city view, but only
 * when this was the first win and a next level exists. It returns whether it did so. A null result
 * returns false.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class HideRecentUnlockCommand : BaseCommand
    {
        [Inject] public CityModel  _cityModel  { private get; set; }
        [Inject] public ICityEngine _cityEngine  { private get; set; }
        [Inject] public FeatureFlags _featureFlags { private get; set; }

        public HideRecentUnlockCommand()
        {
        }

        public bool Execute(GameplayResultsParameters results)
        {
            if (results != null)
            {
                // The next level is worked out from the node of the tier that was played.
                NodePath nextNodePath = _cityModel.GetNextLevelNode(results.startParameters.tierPath.nodePath);
                // Both conditions are needed; a repeat win or the last level in order leaves the
                // view unchanged and returns false.
                if (nextNodePath.IsValid() && results.isFirstWin)
                {
                    _cityEngine.SetLevelLock(nextNodePath, true, true);
                    return true;
                }
            }

            return false;
        }
    }
}
