/*
 * Runs hub startup in order: load all miniature pages, place the view, hide the loading screen,
 * announce that the WorldHub context has loaded, run the tutorial if due, then guide the player to
 * the newest city when required. Page lookups need the miniatures to exist, so the view is placed
 * only after they load.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class WorldHubStartupCommand : AsyncCommand
	{
		[Inject]
		public ApplicationSignals _applicationSignals { private get; set; }
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public IWorldHubEngine _worldHubEngine { private get; set; }

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		protected override IEnumerator Run()
		{
			yield return _commandFactory.Get<LoadCityMiniaturesCommand>().ExecuteAsync();

			var tutorialCommand = _commandFactory.Get<TryShowingWorldHubTutorialCommand>();

			int currentCity = _userDataModel.progress.worldProgress.currentCity;
			// The jump is skipped when the tutorial will run, since the tutorial scrolls to city 2
			// itself.
			if (!tutorialCommand.GetShouldShowTutorial())
			{
				//scroll to the current city right away
				_worldHubEngine.ScrollToMiniatureNoAnimation(currentCity);
			}

			yield return _commandFactory.Get<HideLoadingScreenCommand>().ExecuteAsync();
			_applicationSignals.contextFinishedLoading.Dispatch("WorldHub");
			yield return tutorialCommand.ExecuteAsync();

			if (_commandFactory.Get<IsGuideToNewCityRequiredCommand>().Execute())
			{
				var scrollBlockToken = _blockInputEngine.LockInput("ScrollToNextCity");
				var worldProgress = _userDataModel.progress.worldProgress;
				// calculate time based on index difference
				float time = Mathf.Abs(currentCity - worldProgress.citiesUnlocked);
				// One second per city of distance: current city 1 and unlocked 3 gives 2 s. Equal
				// indexes give 0, so Pagination uses its 0.25 s default.
				yield return _worldHubEngine.ScrollToMiniature(worldProgress.citiesUnlocked, time);
				worldProgress.highestSeenCity = Mathf.Max(worldProgress.citiesUnlocked, worldProgress.highestSeenCity);
				_blockInputEngine.UnlockInput(scrollBlockToken);
			}

		}

		
	}
}
