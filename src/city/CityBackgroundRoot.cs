using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// Root of a city's background scene, which holds the building visuals.
    /// </summary>
    public class CityBackgroundRoot : SceneRoot
    {
        public BuildingNodeSetupBehaviour GetBuildingSetupBehaviour(string branchName, int level)
        {
            throw new NotImplementedException("J10");
        }
    }
}
