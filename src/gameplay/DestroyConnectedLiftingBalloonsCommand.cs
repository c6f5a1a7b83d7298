/*
 * For each given node, destroys attached balloons one by one through the shared single-balloon
 * command until the node has none left.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Destroys the lifting balloons tied to the given nodes.
    /// </summary>
    public class DestroyConnectedLiftingBalloonsCommand : BaseNoAllocCommand
    {
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(List<GridNodeData> gridNodes)
        {
            foreach (GridNodeData gridNode in gridNodes)
            {
                // Always takes index 0 because DestroyLiftingBalloonCommand removes that balloon
                // from attachedBalloons. A foreach over the shrinking list would throw.
                while (gridNode.attachedBalloons.Count > 0)
                {
                    _gameplayNoAllocCommands.DestroyLiftingBalloonCommand.Execute(gridNode.attachedBalloons[0]);
                }
            }
        }
    }
}
