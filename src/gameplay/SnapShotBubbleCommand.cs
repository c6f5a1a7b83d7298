/*
 * Within one gameplay-state-change bracket, the grid node engine places the shot's node next to
 * the node it met. The bubble then becomes a grid bubble and connections are built for it. Finally
 * a colour flood fill from it decides between an explosion and a combo reset.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Snaps the shot bubble into the hex slot beside the grid node it met and joins it to its
    /// neighbours. With three or more of its colour connected, the group explodes.
    /// </summary>
    public class SnapShotBubbleCommand : BaseCommand
    {
        private const int MIN_MATCH_COUNT = 3;

        [Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public ScoreModel _scoreModel { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(BubbleData shotBubble, GridNodeData gridNode)
        {
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();

            GridNodeData shotNode = shotBubble.GridNodeData;
            _gridNodeEngine.SnapGridNode(shotNode, gridNode);
            shotBubble.state = BubbleState.Grid;
            _gameplayNoAllocCommands.CreateConnectionsCommand.Execute(new List<GridNodeData> { shotNode });
            // A snapped node that ends up connected to no other node is dropped straight away.
            if (!shotNode.IsConnectedToOtherNodes)
            {
                _gameplayNoAllocCommands.DropGridNodesCommand.Execute(new List<GridNodeData> { shotNode });
            }

            // The flood fill collects into this set, and its size decides the outcome. Example: a
            // count of 3 explodes the whole set, while a count of 2 leaves it in place.
            HashSet<GridNodeData> match = new HashSet<GridNodeData>();
            new ColorFloodFill().FillFrom(shotNode, match);
            if (match.Count >= MIN_MATCH_COUNT)
            {
                _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                    new ExplodeGridNodesEffectData(new List<GridNodeData>(match), GridNodesExplosionReason.ShotToGrid));
            }
            else
            {
                // A shot that makes no match sets the combo back to 0, so the next scoring uses
                // the first combo multiplier again.
                _scoreModel.combo = 0;
            }

            // The dirty flag is set before the end call in either branch.
            _gameplayStateModel.isDirty = true;
            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }
    }
}
