/*
 * Adds progress to the current objective, then refreshes the objective UI and announces the
 * change.
 */
using UnityEngine;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class UpdateObjectiveCommand : BaseNoAllocCommand
    {
        [Inject]
        public ObjectivesModel _objectivesModel { private get; set; }

        [Inject]
        public GameplaySignals _gameplaySignals { private get; set; }

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        public void Execute(ObjectiveType type, int delta)
        {
            // Updating any objective other than the active one throws rather than being ignored.
            if (type != _objectivesModel.objectiveType)
            {
                throw new UnityException("Trying to update current objective with a wrong update type: " + type);
            }

            // Negative deltas become 0, so progress never goes down here.
            if (delta < 0)
            {
                delta = 0;
            }

            var targetProgress = _objectivesModel.progress + delta;
            // Only the balloon objective is clamped: with progress 4, goal 5 and delta 3, a
            // balloon objective ends at 5 while other types reach 7.
            if (_objectivesModel.objectiveType == ObjectiveType.Balloon)
            {
                targetProgress = Mathf.Clamp(targetProgress, 0, _objectivesModel.goal);
            }

            _objectivesModel.progress = targetProgress;
            _gameplayNoAllocCommands.UpdateObjectiveUICommand.Execute();
            _gameplaySignals.objectiveStateChangedSignal.Dispatch();
        }
    }
}
