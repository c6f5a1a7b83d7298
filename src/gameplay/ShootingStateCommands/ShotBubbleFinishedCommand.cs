/*
 * Runs the end-of-shot follow-ups in a fixed order: pigeon-house penalty, then iron magnets, then
 * logic triggers fired with ShotFinished.
 */
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay.ShootingStateCommands
{
	public class ShotBubbleFinishedCommand : BaseNoAllocCommand
	{
		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute()
		{
			_gameplayNoAllocCommands.UpdatePigeonHousePenaltyCommand.Execute();
			_gameplayNoAllocCommands.ToggleIronMagnetsCommand.Execute();
			_gameplayNoAllocCommands.FireLogicTriggerBlocksCommand.Execute(LogicTriggerType.ShotFinished);
		}
	}
}
