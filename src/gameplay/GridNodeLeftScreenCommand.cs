/*
 * Marks a grid node as off screen. The flag is cleared and the model is marked dirty between the
 * begin and end state-change commands.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public class GridNodeLeftScreenCommand: BaseNoAllocCommand
    {
        [Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(GridNodeData gridNode)
        {
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();

            gridNode.isOnScreen = false;

            _gameplayStateModel.isDirty = true;

            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }
    }
}
