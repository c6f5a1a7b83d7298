/*
 * Raises the shared lock depth that EndGameplayStateChangeCommand lowers, so nested changes
 * rebuild state only once.
 */
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.gameplay
{
	public class BeginGameplayStateChangeCommand : BaseNoAllocCommand
	{
		[Inject]
		public GameplayStateModel _gameplayStateModel { private get; set; }

		public void Execute()
		{
			_gameplayStateModel.lockCount += 1;
		}
	}
}
