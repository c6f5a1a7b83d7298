using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Ends the flight of the shot bubble: it snaps to the grid bubble it touches or comes near
    /// in its own colour, or drops when it reaches the screen top.
    /// </summary>
    public class ShotBubbleController : BaseCommandController
    {
        [Inject] public IBubblesEngine _bubblesEngine { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }

        protected override void OnPostConstruct()
        {
            _bubblesEngine.BubbleBubbleCollidesSignal.AddListener(HandleCollision);
            _bubblesEngine.BubbleBubblePreCollidesSignal.AddListener(HandleCollision);
            _bubblesEngine.BubbleReachedScreenTopSignal.AddListener(HandleReachedScreenTop);
        }

        protected override void OnDeconstruct()
        {
            _bubblesEngine.BubbleBubbleCollidesSignal.RemoveListener(HandleCollision);
            _bubblesEngine.BubbleBubblePreCollidesSignal.RemoveListener(HandleCollision);
            _bubblesEngine.BubbleReachedScreenTopSignal.RemoveListener(HandleReachedScreenTop);
        }

        private void HandleCollision(BubbleData shotBubble, BubbleData gridBubble)
        {
            if (shotBubble.state == BubbleState.Shot && gridBubble.state == BubbleState.Grid)
            {
                _commandFactory.Get<SnapShotBubbleCommand>().Execute(shotBubble, gridBubble);
            }
        }

        private void HandleReachedScreenTop(BubbleData shotBubble)
        {
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
            BubbleDataHelper.MakeFalling(shotBubble);
            _bubblesEngine.DropBubble(shotBubble);
            _gameplayStateModel.isDirty = true;
            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }
    }
}
