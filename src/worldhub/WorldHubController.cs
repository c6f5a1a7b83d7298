/*
 * Turns hub page taps into city loads. After construction it listens for miniature selection and
 * registers itself as a back-button handler, and it pops itself on deconstruction. A selection
 * runs SelectAndLoadCityCommand on the coroutine runner, and the back button does the same for the
 * saved current city.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class WorldHubController : BaseCommandController, IBackButtonHandler
	{
		public WorldHubController()
		{
		}

		[Inject]
		public IWorldHubEngine _worldHubEngine { private get; set; }

		[Inject]
		public CoroutineRunner _coroutineRunner { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		protected override void OnPostConstruct()
		{
			_worldHubEngine.MiniatureSelectedSignal.AddListener(HandleMiniatureSelected);
			BackButtonHandler.PushBackButtonHandler(this);
		}

		protected override void OnDeconstruct()
		{
			BackButtonHandler.PopBackButtonHandler(this);
		}

		private void HandleMiniatureSelected(int city)
		{
			_coroutineRunner.StartRoutine(SelectMiniatureRoutine(city));
		}

		private IEnumerator SelectMiniatureRoutine(int city)
		{
			yield return _commandFactory.Get<SelectAndLoadCityCommand>().ExecuteAsync(city);
		}

		public void OnBackButton()
		{
			HandleMiniatureSelected(_userDataModel.progress.worldProgress.currentCity);
		}
	}
}
