/*
 * Runs the choose-next-city tutorial only when more than one city is unlocked and the tutorial is
 * not yet marked complete, and marks it complete once the tutorial coroutine ends.
 * GetShouldShowTutorial is public so startup can decide beforehand whether to move the view.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class TryShowingWorldHubTutorialCommand : AsyncCommand
	{
		private readonly string TUTORIAL = Tutorials.CHOOSE_NEXT_CITY;

		public TryShowingWorldHubTutorialCommand()
		{
		}

		[Inject]
		public CommandFactory _commandFactory { private get; set; }
		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		public bool GetShouldShowTutorial()
		{
			return _userDataModel.progress.worldProgress.citiesUnlocked > 1 && !_userDataModel.progress.IsTutorialCompleted(TUTORIAL);
		}

		protected override IEnumerator Run()
		{
			if (GetShouldShowTutorial())
			{
				SBDebug.AddBreadcrumb("Starting tutorial: " + TUTORIAL);
				yield return _commandFactory.Get<ChooseNextCityTutorialCommand>().ExecuteAsync();
				_commandFactory.Get<CompleteTutorialCommand>().Execute(TUTORIAL);
				SBDebug.AddBreadcrumb("Completed tutorial: " + TUTORIAL);
			}
		}
	}
}
