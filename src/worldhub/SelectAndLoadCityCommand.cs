/*
 * Switches the game to a chosen city. Under an input lock it stores the city as current, saves
 * user data, then waits while the content service selects that city's content. It then unlocks
 * input and dispatches loadCitySignal. ExecuteAsync returns the running coroutine so callers can
 * wait for the whole sequence.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class SelectAndLoadCityCommand : BaseAsyncCommand
	{
		public SelectAndLoadCityCommand()
		{
		}

		[Inject]
		public ApplicationSignals _applicationSignals { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ContentService _contentService { private get; set; }

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		public Coroutine ExecuteAsync(int city)
		{
			return StartCoroutine(Run(city));
		}

		private IEnumerator Run(int city)
		{
			BlockInputToken blockInputToken = _blockInputEngine.LockInput("SelectAndLoadCityCommand");

			//update model
			_userDataModel.progress.worldProgress.currentCity = city;
			// The choice is written to the model and saved before the content switch starts.
			_commandFactory.Get<SaveUserDataCommand>().Execute();

			WorldCitiesContentHelper worldCities = _contentService.GetWorldCities();
			var cityConfig = worldCities.GetCityContentForIndex(city).GetWorldCityConfig();
			SBDebug.AddBreadcrumb("SelectAndLoadCity: " + cityConfig.cityId);

			yield return _contentService.SelectCity(cityConfig.cityId);

			//finish command
			_blockInputEngine.UnlockInput(blockInputToken);
			// Input is unlocked before the load-city signal is dispatched.
			_applicationSignals.loadCitySignal.Dispatch(null);
		}
	}
}
