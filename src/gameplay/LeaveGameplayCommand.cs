using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Leaves the level: back to the city with the results, or into the same level again. A
    /// restart spends a life like any level start; without one the player goes back to the city.
    /// </summary>
    public class LeaveGameplayCommand : BaseCommand
    {
        public enum Action
        {
            GoToCity,
            Restart
        }

        [Inject] public ApplicationSignals _applicationSignals { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }

        public void Execute(Action action, GameplayResultsParameters results)
        {
            if (action == Action.GoToCity)
            {
                _applicationSignals.loadCitySignal.Dispatch(results);
            }
            else
            {
                _coroutineRunner.StartRoutine(RestartRoutine(results));
            }
        }

        private IEnumerator RestartRoutine(GameplayResultsParameters results)
        {
            TrySpendingLifeCommand trySpendingLifeCommand = _commandFactory.Get<TrySpendingLifeCommand>();
            yield return trySpendingLifeCommand.ExecuteAsync(results.startParameters, true, "restart");
            if (trySpendingLifeCommand.WasSuccessful)
            {
                _applicationSignals.loadGameplaySignal.Dispatch(results.startParameters);
            }
            else
            {
                _applicationSignals.loadCitySignal.Dispatch(results);
            }
        }
    }
}
