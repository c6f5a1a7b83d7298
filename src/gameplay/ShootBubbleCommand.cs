/*
 * Runs when a shot is requested with an angle and a start position. It checks that the cannon
 * holds a bubble and has shots left, then, inside one begin/end gameplay-state-change bracket,
 * takes the bubble out of the cannon and its queue, updates the shot counters and their display,
 * adds a new shot bubble's grid node to the level, has the bubbles engine launch it, and reloads
 * the cannon.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Fires the cannon's loaded bubble: it becomes a shot bubble in the level, the shot is
    /// counted and the cannon is reloaded.
    /// </summary>
    public class ShootBubbleCommand : BaseCommand
    {
        [Inject] public CannonModel _cannonModel { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }
        [Inject] public IBubblesEngine _bubblesEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(CannonEngine.ShootBubbleVO shot)
        {
            CannonBubbleData cannonBubble = _cannonModel.CurrentBubble;
            // With no loaded bubble or no shots left, the method returns before the begin call, so
            // no matching end call is owed.
            if (cannonBubble == null || _cannonModel.IsOutOfShots)
            {
                return;
            }
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();

            _cannonEngine.RemoveCurrentBubble(cannonBubble);
            _cannonModel.queue.Remove(cannonBubble);
            cannonBubble.isShot = true;
            // Example: with 5 shots left, the count becomes 4, shotsFired rises by one and the
            // display shows 4.
            _cannonModel.shotsLeft -= 1;
            _cannonModel.shotsFired += 1;
            _cannonEngine.SetShotsLeftDisplay(_cannonModel.shotsLeft);

            // A fresh BubbleData goes into the level. Only the colour carries over from the cannon
            // bubble.
            BubbleData bubble = new BubbleData();
            bubble.color = cannonBubble.color;
            bubble.state = BubbleState.Shot;
            _levelModel.gridNodeList.Add(bubble.GridNodeData);
            _bubblesEngine.ShootBubble(bubble, shot.angle, shot.startPosition);

            // The reload comes after the fired bubble has left the queue, so that bubble is not
            // loaded again.
            _gameplayNoAllocCommands.LoadCannonCommand.Execute();
            _gameplayStateModel.isDirty = true;
            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }
    }
}
