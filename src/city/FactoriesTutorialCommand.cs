/*
 * Walks the player to the factory building at node (1, 1, 11) and opens its dialog. Pinch zoom is
 * off for the whole run. The camera focus, the concept speech, the tap highlight and the factory
 * selection are each awaited in that order, and zoom comes back on only after the selection
 * finishes.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class FactoriesTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }

		protected override IEnumerator Run()
		{
			// setup: focus on factory
			NodePath focusedNodePath = new NodePath(1, 1, 11); 
			
			// Setup: disable city interaction
			_cityEngine.SetPinchZoomEnabled(false);

            // Focus on Building
            yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

			// echo concept
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_factory_concept, isFacingRight: true);

			// Highlight 
			Rect factoryRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);

			// The rect is read after the focus step has moved the camera, so it matches where the
			// building now sits on screen.
			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(factoryRect, HighlightConstants.BUILDING_SCALE, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon, 
					LocaKeys.TUTORIAL_speech_factory_tap_incentive, CharacterSpeechPanelLocation.Bottom).
				SetupHandInCenter();
			
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			// Open factory dialog
			yield return _commandFactory.Get<SelectFactoryCommand>().ExecuteAsync(focusedNodePath, BuildingSelectionType.Building);

			// Cleanup and restore default
			_cityEngine.SetPinchZoomEnabled(true);
		}
	}
}
