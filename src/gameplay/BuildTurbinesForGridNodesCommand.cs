/*
 * For each turbine config in the level, builds a TurbineData from it and looks up its connected
 * and clogging nodes in createdGridNodes. It registers the turbine on both nodes and then hands it
 * to the turbine engine. The grid nodes must already be in the reference map.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Builds the turbines the level puts on its grid nodes.
    /// </summary>
    public class BuildTurbinesForGridNodesCommand : BaseCommand
    {
        [Inject] public ITurbineEngine _turbineEngine { private get; set; }

        public void Execute(LevelConfig levelConfig, LevelElementsReferenceMapping referenceMap)
        {
            foreach (TurbineConfig config in levelConfig.turbines)
            {
                TurbineData turbine = new TurbineData
                {
                    turbineType = config.turbineType,
                    duration = config.duration,
                    force = config.force,
                    connectedGridNode = referenceMap.createdGridNodes[config.gridNodeRef],
                    cloggingGridNode = referenceMap.createdGridNodes[config.cloggingGridNodeRef]
                };
                // DestroyTurbinesCommand removes the turbine from both of these lists, so both
                // links are needed for teardown to find it.
                turbine.connectedGridNode.turbines.Add(turbine);
                turbine.cloggingGridNode.cloggedTurbines.Add(turbine);
                _turbineEngine.Create(turbine);
            }
        }
    }
}
