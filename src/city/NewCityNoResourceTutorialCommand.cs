/*
 * Greets the player in a new city that has no resources. It focuses node (2, 1, 1), shows the
 * intro speech, then highlights the resource bar panel together with a speech line. Pinch zoom is
 * off from the start until that highlight has completed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class NewCityNoResourceTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }
		[Inject] public AuxEnginesHolder _auxScenesHolder { private get; set; }

		protected override IEnumerator Run()
		{
			// setup: focus on level 2 first node (first level of new city)
			NodePath focusedNodePath = new NodePath(2, 1, 1);

			// Setup: disable city interaction
			_cityEngine.SetPinchZoomEnabled(false);

			// Focus first level node
			yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

			// echo concept
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_new_city_intro, isFacingRight: true);

			// Highlight resource panel
			IResourceBarEngine resourceBarEngine = _auxScenesHolder.resourceBarEngine;

			Camera resourceBarCamera = resourceBarEngine.GetCamera();

			// Converted with the camera returned by the resource bar engine rather than a city
			// camera, because the panel belongs to that engine.
			Rect resourcePanelRect = (resourceBarEngine.GetResourceBarPanel().transform as RectTransform).GetScreenRect(resourceBarCamera);

			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(resourcePanelRect, 1.1f, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon,
					LocaKeys.TUTORIAL_speech_new_city_no_resources, CharacterSpeechPanelLocation.Top);

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			_cityEngine.SetPinchZoomEnabled(true);
		}
	}
}
