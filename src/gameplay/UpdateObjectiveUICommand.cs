/*
 * Sends the current objective type, progress and goal to the UI in one signal, reading them fresh
 * from the model on each call.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public class UpdateObjectiveUICommand : BaseNoAllocCommand
    {
        [Inject]
        public ObjectivesModel _objectivesModel { private get; set; }

        [Inject]
        public GameplayUISignals _gameplayUISignals { private get; set; }

        public void Execute()
        {
            _gameplayUISignals.toUI.updateObjectiveProgress.Dispatch(
                _objectivesModel.objectiveType,
                _objectivesModel.progress,
                _objectivesModel.goal
            );
        }
    }
}
