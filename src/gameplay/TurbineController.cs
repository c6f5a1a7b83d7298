/*
 * Decides whether a grid node that passed through a turbine flame should explode. It subscribes to
 * the engine's signal in OnPostConstruct and unsubscribes in OnDeconstruct. Nodes that qualify are
 * sent to ExplodeGridNodesCommand one at a time, with the reason TurbineFire.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class TurbineController : BaseCommandController
    {
        [Inject] public ITurbineEngine _turbineEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        protected override void OnPostConstruct()
        {
            _turbineEngine.GridNodePassedTurbineSignal.AddListener(HandleGridNodePassedTurbine);
        }

        protected override void OnDeconstruct()
        {
            _turbineEngine.GridNodePassedTurbineSignal.RemoveListener(HandleGridNodePassedTurbine);
        }

        /// <summary>
        /// The checks go in order of node type. A normal bubble must still be in the Grid state. An
        /// iron bubble must have at least one adjacent node. A sticky bubble or objective
        /// collectible must be connected to other nodes. Any other node type stays false, and an
        /// off-screen node is always rejected.
        /// </summary>
        private void HandleGridNodePassedTurbine(GridNodeData data)
        {
            var turbineFireShouldAffect = false;
            // For each type of GridNode we need to check different conditions
            
            if (data.BubbleData != null)
            {
                turbineFireShouldAffect = data.BubbleData.state == BubbleState.Grid;
            }
            else if (data.IronBubbleData != null)
            {
                turbineFireShouldAffect = data.adjacentNodes.Count > 0;
            }
            else if (data.StickyBubbleData != null || data.ObjectiveCollectibleData != null)
            {
                turbineFireShouldAffect = data.IsConnectedToOtherNodes;
            }

            if (!data.isOnScreen)
            {
                turbineFireShouldAffect = false;
            }
            
            
            if (turbineFireShouldAffect)
            {
                _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                    new ExplodeGridNodesEffectData(new List<GridNodeData>{data}, GridNodesExplosionReason.TurbineFire));
            }
        }
    }
}
