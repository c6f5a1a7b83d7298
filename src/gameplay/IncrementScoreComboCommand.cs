/*
 * Command that adds one to the score model's combo whenever a shot makes grid nodes explode.
 */
using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
    public class IncrementScoreComboCommand : BaseNoAllocCommand
    {
        [Inject] public ScoreModel _scoreModel { private get; set; }

        /// <summary>
        /// Only matches made by shots raise the combo.
        /// </summary>
        public void Execute(List<GridNodeData> gridNodes, GridNodesExplosionReason explosionReason)
        {
            // A shot that explodes no nodes leaves the combo unchanged.
            if (gridNodes.Count > 0 && explosionReason == GridNodesExplosionReason.ShotToGrid)
            {
                _scoreModel.combo += 1;
            }
        }
    }
}
