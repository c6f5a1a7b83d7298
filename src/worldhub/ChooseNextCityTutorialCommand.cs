/*
 * Runs the scripted tutorial that points the player to the next city: a speech line, a
 * locked-input scroll to city 2 lasting 1.25 s, a second line, then a highlight with a hand over
 * that city's miniature. After the highlight coroutine finishes, it plays a click sound and
 * selects and loads city 2.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.worldhub
{
	public class ChooseNextCityTutorialCommand : AsyncCommand
	{
		public ChooseNextCityTutorialCommand()
		{
		}

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public IWorldHubEngine _worldHubEngine { private get; set; }

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		protected override IEnumerator Run()
		{
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>().ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_worldhub_current_city, true);

			// Pagination ignores touches while any input lock is held, so the scroll runs
			// undisturbed.
			var openBlockToken = _blockInputEngine.LockInput("ChooseNextCity");

			int nextCity = 2;

			yield return _worldHubEngine.ScrollToMiniature(nextCity, 1.25f);

			_blockInputEngine.UnlockInput(openBlockToken);

			yield return _commandFactory.Get<ShowCharacterSpeechCommand>().ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_worldhub_next_city, true);

			var worldHubRoot = SceneRoot.GetInstance<WorldHubRoot>();

			// create highlight data for entering new city
			var nextCityTransform = _worldHubEngine.RectTransformOfMiniature(nextCity);
			// The miniature is found by city index among the pages added by
			// LoadCityMiniaturesCommand, and its rect is taken in screen space through the hub's
			// UI camera.
			var nextCityRect = nextCityTransform.GetScreenRect(worldHubRoot.uiCamera);

			var highlightData = new HighlightAreaRoot.Data();
			highlightData = highlightData
				.SetupHighlightArea(nextCityRect, 0.8f, HighlightShape.RoundRect)
				.SetupHandInCenter(0f);

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.BIG_BUTTON_CLICK, true);

			yield return _commandFactory.Get<SelectAndLoadCityCommand>().ExecuteAsync(nextCity);
		}
	}
}
