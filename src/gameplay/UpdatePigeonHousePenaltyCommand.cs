/*
 * Adds a penalty to the lowest pigeon house and launches the hinge-throw command asynchronously
 * once its counter reaches three; with no house it does nothing.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class UpdatePigeonHousePenaltyCommand : BaseNoAllocCommand
	{
		const int MAX_PENALTY = 3;

		[Inject]
		public PigeonHouseModel _pigeonHouseModel { private get; set; }
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public void Execute ()
		{
			PigeonHouseData pigeonData = _pigeonHouseModel.LowestPigeonHouse;
			if (pigeonData != null) {
				pigeonData.penaltyCounter++;

				if (pigeonData.penaltyCounter >= MAX_PENALTY) {
					_commandFactory.Get<SpawnHingeFromPigeonHouseCommand> ().ExecuteAsync ();
				}
			}
		}

	}
}
