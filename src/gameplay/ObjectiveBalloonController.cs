/*
 * Reacts to balloon events. When the balloon reaches the level bottom sensor, it pins the balloon
 * at its current height. When an attached bubble of any of the three kinds passes the balloon's
 * bottom sensor, it explodes that one node as an obstacle cleared and plays the side flames.
 * Listeners added in OnPostConstruct are removed in OnDeconstruct, so the two lists must stay
 * paired.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class ObjectiveBalloonController : BaseController
    {
        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        [Inject]
        public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }

        [Inject]
        public IObjectiveBalloonEngine _objectiveBalloonEngine { private get; set; }

        protected override void OnPostConstruct()
        {
            _levelBottomSensorEngine.ObjectiveBalloonTriggerSignal
                .AddListener(HandleObjectiveBalloonEntersLevelBottom);

            _objectiveBalloonEngine.IronBubblePassedBalloon
                .AddListener(HandleIronBubblePassedBalloon);

            _objectiveBalloonEngine.BubblePassedBalloon
                .AddListener(HandleBubblePassedBalloon);

            _objectiveBalloonEngine.StickyBubblePassedBalloon
                .AddListener(HandleStickyBubblePassedBalloon);
        }

        protected override void OnDeconstruct()
        {
            _levelBottomSensorEngine.ObjectiveBalloonTriggerSignal
                .RemoveListener(HandleObjectiveBalloonEntersLevelBottom);

            _objectiveBalloonEngine.IronBubblePassedBalloon
                .RemoveListener(HandleIronBubblePassedBalloon);

            _objectiveBalloonEngine.BubblePassedBalloon
                .RemoveListener(HandleBubblePassedBalloon);

            _objectiveBalloonEngine.StickyBubblePassedBalloon
                .RemoveListener(HandleStickyBubblePassedBalloon);
        }

        /// <summary>
        /// Arriving at the level bottom sets the balloon's minimum height to where it is now, so
        /// any further sinking makes it push up much harder.
        /// </summary>
        private void HandleObjectiveBalloonEntersLevelBottom(ObjectiveBalloonData objectiveBalloon)
        {
            _objectiveBalloonEngine.EscapeLevelBottom(objectiveBalloon);
        }

        private void HandleIronBubblePassedBalloon(IronBubbleData data, ObjectiveBalloonData objectiveBalloon)
        {
            var gridNode = data.GridNodeData;
            // An iron bubble counts as attached when its node has at least one adjacent node; an
            // isolated node is left alone and no flame plays.
            bool isOnGrid = gridNode.adjacentNodes.Count > 0;
            if (isOnGrid)
            {
                // Each explosion passes a new one-node list, so the handlers clear exactly the
                // bubble that passed.
                _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                    new ExplodeGridNodesEffectData(
                        new List<GridNodeData> { gridNode },
                        GridNodesExplosionReason.ObjectiveObstacleCleared
                    )
                );
                _objectiveBalloonEngine.ShowSideFlameEffect(objectiveBalloon);
            }
        }

        private void HandleBubblePassedBalloon(BubbleData bubbleData, ObjectiveBalloonData balloonData)
        {
            // Plain bubbles use their state instead: only those in the Grid state are exploded.
            if (bubbleData.state == BubbleState.Grid)
            {
                _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                    new ExplodeGridNodesEffectData(
                        new List<GridNodeData> { bubbleData.GridNodeData },
                        GridNodesExplosionReason.ObjectiveObstacleCleared
                    )
                );
                _objectiveBalloonEngine.ShowSideFlameEffect(balloonData);
            }
        }

        public void HandleStickyBubblePassedBalloon(StickyBubbleData data, ObjectiveBalloonData balloonData)
        {
            // Sticky bubbles use IsConnectedToOtherNodes as the attachment test.
            if (data.GridNodeData.IsConnectedToOtherNodes)
            {
                _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                    new ExplodeGridNodesEffectData(
                        new List<GridNodeData> { data.GridNodeData },
                        GridNodesExplosionReason.ObjectiveObstacleCleared
                    )
                );
                _objectiveBalloonEngine.ShowSideFlameEffect(balloonData);
            }
        }
    }
}
