/*
 * Recomputes the full gathered resource totals from the collected bubble counts and sends them to
 * the gameplay UI; each dispatch carries totals, not deltas.
 */
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.gameplay
{
	public class UpdateGatheredResourcesCommand : BaseNoAllocCommand
	{
		[Inject]
		public GameplayUISignals _gameplayUISignals { private get; set; }

		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute()
		{
			ResourceCollection resources = _gameplayNoAllocCommands.CalculateGatheredResourcesCommand.Execute();
			_gameplayUISignals.toUI.updateGatheredResources.Dispatch(resources);
		}
	}
}
