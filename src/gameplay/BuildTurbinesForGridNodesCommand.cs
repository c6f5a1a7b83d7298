using System;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Builds the turbines the level puts on its grid nodes.
    /// </summary>
    public class BuildTurbinesForGridNodesCommand : BaseCommand
    {
        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            throw new NotImplementedException("J25");
        }
    }
}
