/*
 * Listens to the bubbles engine and the level-bottom sensor and turns each contact of a flying
 * shot into an outcome. Snapping goes through SnapShotBubbleCommand, spikes go through
 * ExplodeGridNodesCommand, and balloon hits, the screen top and the level bottom go through
 * DropShot. Listeners are added in OnPostConstruct and removed in OnDeconstruct, so the two lists
 * must be kept in step. Once a shot has snapped its state is no longer Shot, and the state checks
 * then ignore later contact signals for it.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Ends the flight of the shot bubble: it snaps to the grid bubble or iron bubble it touches, or to the bubble
    /// it comes near in its own colour, bursts on spikes, pops the lifting balloon it meets and drops, or drops when it reaches the
    /// screen top or, sent down by a bouncer, the level bottom.
    /// </summary>
    public class ShotBubbleController : BaseCommandController
    {
        [Inject] public IBubblesEngine _bubblesEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }

        protected override void OnPostConstruct()
        {
            _bubblesEngine.BubbleBubbleCollidesSignal.AddListener(HandleCollision);
            // The pre-collision signal shares this handler, so whichever signal fires first snaps
            // the shot. After that, the Shot check turns the second one away.
            _bubblesEngine.BubbleBubblePreCollidesSignal.AddListener(HandleCollision);
            _bubblesEngine.BubbleIronBubbleCollidesSignal.AddListener(HandleIronCollision);
            _bubblesEngine.BubbleReachedScreenTopSignal.AddListener(DropShot);
            _levelBottomSensorEngine.GridNodeTriggerSignal.AddListener(HandleReachedLevelBottom);
            _bubblesEngine.BubbleLiftingBalloonCollisionSignal.AddListener(HandleLiftingBalloonHit);
            _bubblesEngine.BubbleObstacleCollidesSignal.AddListener(HandleObstacleHit);
        }

        protected override void OnDeconstruct()
        {
            _bubblesEngine.BubbleBubbleCollidesSignal.RemoveListener(HandleCollision);
            _bubblesEngine.BubbleBubblePreCollidesSignal.RemoveListener(HandleCollision);
            _bubblesEngine.BubbleIronBubbleCollidesSignal.RemoveListener(HandleIronCollision);
            _bubblesEngine.BubbleReachedScreenTopSignal.RemoveListener(DropShot);
            _levelBottomSensorEngine.GridNodeTriggerSignal.RemoveListener(HandleReachedLevelBottom);
            _bubblesEngine.BubbleLiftingBalloonCollisionSignal.RemoveListener(HandleLiftingBalloonHit);
            _bubblesEngine.BubbleObstacleCollidesSignal.RemoveListener(HandleObstacleHit);
        }

        private void HandleCollision(BubbleData shotBubble, BubbleData gridBubble)
        {
            // The shot must still be flying and the other bubble must sit in the grid. A grid
            // bubble in any other state is not a place to snap to.
            if (shotBubble.state == BubbleState.Shot && gridBubble.state == BubbleState.Grid)
            {
                _commandFactory.Get<SnapShotBubbleCommand>().Execute(shotBubble, gridBubble.GridNodeData);
            }
        }

        private void HandleIronCollision(BubbleData shotBubble, IronBubbleData ironBubble)
        {
            // Iron bubbles are not checked by BubbleState. Their node's dropped flag decides
            // whether the shot can still attach to them.
            if (shotBubble.state == BubbleState.Shot && !ironBubble.GridNodeData.isDropped)
            {
                _commandFactory.Get<SnapShotBubbleCommand>().Execute(shotBubble, ironBubble.GridNodeData);
            }
        }

        private void HandleLiftingBalloonHit(BubbleData shotBubble, LiftingBalloonData balloon)
        {
            // Unlike the collision handlers, this one checks no state. Each balloon signal
            // destroys the balloon and drops the shot.
            _gameplayNoAllocCommands.DestroyLiftingBalloonCommand.Execute(balloon);
            DropShot(shotBubble);
        }

        private void HandleObstacleHit(BubbleData shotBubble, ShotBubbleObstacleType obstacle)
        {
            // Only spikes are handled here. A Bouncer contact has no effect in this class.
            if (obstacle == ShotBubbleObstacleType.Spikes)
            {
                _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
                // The shot's own node is exploded as a one-item list, with ShotToSpikes as the
                // reason.
                _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                    new ExplodeGridNodesEffectData(new List<GridNodeData> { shotBubble.GridNodeData }, GridNodesExplosionReason.ShotToSpikes));
                _gameplayStateModel.isDirty = true;
                _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
            }
        }

        private void HandleReachedLevelBottom(GridNodeData gridNode)
        {
            // The sensor reports any grid node. Only a node whose bubble is still a shot is
            // dropped.
            if (gridNode.BubbleData != null && gridNode.BubbleData.state == BubbleState.Shot)
            {
                DropShot(gridNode.BubbleData);
            }
        }

        /// <summary>
        /// The screen-top signal calls this directly with no state check. The balloon and
        /// level-bottom handlers call it as well.
        /// </summary>
        private void DropShot(BubbleData shotBubble)
        {
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
            BubbleDataHelper.MakeFalling(shotBubble);
            _bubblesEngine.DropBubble(shotBubble);
            _gameplayStateModel.isDirty = true;
            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }
    }
}
