/*
 * Removes a batch of grid nodes and everything that depends on them within a single gameplay state
 * change. Each node is first disconnected and removed, then its occupant is destroyed by the
 * matching engine or command. Hinges and turbines linked to the removed nodes are gathered during
 * the loop and handled in batches after it, followed by lifting balloons. The model is marked
 * dirty before the state change ends.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class RemoveGridNodesCommand : UpdateGridNodesCommand
    {
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public IIronBubbleEngine _ironBubbleEngine { private get; set; }
        [Inject] public IBubblesEngine _bubblesEngine { private get; set; }
        [Inject] public IPowerUpsEngine _powerUpsEngine { private get; set; }
        [Inject] public IStickyBubbleEngine _stickyBubbleEngine { private get; set; }

        /// <summary>
        /// Begin and end state-change commands enclose all removals, so the batch is treated as one
        /// change.
        /// </summary>
        public void Execute(List<GridNodeData> gridNodes)
        {
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();

            // Collected across all nodes so that each follow-up command runs once with the full
            // set rather than once per node.
            var connectedHinges = new List<HingeData>();
            var connectedTurbines = new List<TurbineData>();
            var connectedCloggedTurbines = new List<TurbineData>();

            for (var i = 0; i < gridNodes.Count; i++)
            {
                var gridNode = gridNodes[i];
                this.DisconnectAndRemoveNode(gridNode);

                // Only the first non-null occupant in this chain is handled, checked in this
                // order: bubble, iron bubble, objective collectible, sticky bubble.
                if (gridNode.BubbleData != null)
                {
                    if (gridNode.BubbleData.hinge != null)
                    {
                        // The hinge is recorded before RemoveBubble runs, and hinges are destroyed
                        // after the loop.
                        connectedHinges.Add(gridNode.BubbleData.hinge);
                    }

                    RemoveBubble(gridNode.BubbleData);
                }
                else if (gridNode.IronBubbleData != null)
                {
                    _ironBubbleEngine.DestroyIronBubble(gridNode.IronBubbleData);
                }
                else if (gridNode.ObjectiveCollectibleData != null)
                {
                    // Collectibles are passed one at a time, each wrapped in its own list.
                    _gameplayNoAllocCommands.CollectObjectiveCollectiblesCommand.Execute(new List<GridNodeData> { gridNode });
                }
                else if (gridNode.StickyBubbleData != null)
                {
                    _stickyBubbleEngine.DestroyStickyBubble(gridNode.StickyBubbleData);
                }

                // Turbine lists are checked on every node, whatever its occupant was.
                if (gridNode.turbines.Count > 0)
                {
                    connectedTurbines.AddRange(gridNode.turbines);
                }

                if (gridNode.cloggedTurbines.Count > 0)
                {
                    connectedCloggedTurbines.AddRange(gridNode.cloggedTurbines);
                }
            }

            _gameplayNoAllocCommands.DestroyHingesCommand.Execute(connectedHinges);
            _gameplayNoAllocCommands.DestroyTurbinesCommand.Execute(connectedTurbines);
            _gameplayNoAllocCommands.UnclogTurbineCommand.Execute(connectedCloggedTurbines);
            // Receives the whole input list, not only the nodes that had bubbles.
            _gameplayNoAllocCommands.DestroyConnectedLiftingBalloonsCommand.Execute(gridNodes);

            _gameplayStateModel.isDirty = true;

            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }

        private void RemoveBubble(BubbleData bubbleData)
        {
            // Any fire bomb burning effect is removed from its engine and the reference cleared
            // before the bubble is removed. The state is set to Destroyed last.
            if (bubbleData.fireBombBurningEffect != null)
            {
                _powerUpsEngine.FireBombSubEngine.RemoveBurningEffectFromBubble(bubbleData.fireBombBurningEffect);
                bubbleData.fireBombBurningEffect = null;
            }

            _bubblesEngine.RemoveBubble(bubbleData);

            bubbleData.state = BubbleState.Destroyed;
        }
    }
}
