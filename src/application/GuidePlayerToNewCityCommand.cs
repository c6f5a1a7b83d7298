/*
 * Shows the raccoon speaking the teaser line for the current number of unlocked cities, and only
 * after that speech coroutine has finished does it dispatch the signal that loads the world hub.
 */
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class GuidePlayerToNewCityCommand : AsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }
		[Inject]
		public ApplicationSignals _applicationSignals { private get; set; }
		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		protected override IEnumerator Run()
		{
			string cityIntroSpeechKey = LocalizationHelpers.GetCityTeaser(_userDataModel.progress.worldProgress.citiesUnlocked);
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>().ExecuteAsync(CharacterType.Raccoon, cityIntroSpeechKey, true);
			_applicationSignals.loadWorldHubSignal.Dispatch();
		}
	}
}
