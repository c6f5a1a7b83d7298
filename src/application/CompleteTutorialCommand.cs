/*
 * Marks a named tutorial as completed and saves the user data, but only the first time; repeated
 * calls for a completed tutorial do nothing, so no extra save is made.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class CompleteTutorialCommand : BaseCommand
	{
		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		public void Execute(string tutorial)
		{
			if (!_userDataModel.progress.IsTutorialCompleted(tutorial))
			{
				_userDataModel.progress.CompleteTutorial(tutorial);
				_commandFactory.Get<SaveUserDataCommand>().Execute();
			}
		}
	}
}
