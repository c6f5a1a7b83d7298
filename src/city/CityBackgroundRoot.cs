using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Root of a city's background scene, which holds the building visuals, each named after its
    /// branch and level ("Main 5").
    /// </summary>
    public class CityBackgroundRoot : SceneRoot
    {
        public static string BuildingVisualName(string branchName, int level)
        {
            return branchName + " " + level;
        }

        /// <summary>
        /// Null when the background has no visual for that building.
        /// </summary>
        public BuildingNodeSetupBehaviour GetBuildingSetupBehaviour(string branchName, int level)
        {
            string visualName = BuildingVisualName(branchName, level);
            foreach (BuildingNodeSetupBehaviour setupBehaviour in GetComponentsInChildren<BuildingNodeSetupBehaviour>(true))
            {
                if (setupBehaviour.name == visualName)
                {
                    return setupBehaviour;
                }
            }
            return null;
        }
    }
}
