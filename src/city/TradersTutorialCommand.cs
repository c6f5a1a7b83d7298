/*
 * Introduces traders using the building at node (1, 1, 19). It focuses the camera, shows a concept
 * speech by the Crocodile character and highlights the building with a Raccoon speech and a hand
 * marker. It then opens the trader dialog through SelectTraderCommand. Each of these steps is
 * awaited in turn, and pinch zoom stays off until the dialog command has completed.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class TradersTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }

		protected override IEnumerator Run()
		{
			// setup: focus on trader
			NodePath focusedNodePath = new NodePath(1, 1, 19); 
			
			// Setup: disable city interaction
			_cityEngine.SetPinchZoomEnabled(false);

			// Focus on Building
			yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

			// echo concept
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Crocodile, LocaKeys.TUTORIAL_speech_trader_concept, isFacingRight: true);

			// Highlight 
			Rect traderRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);

			// The rect is read only after the focus coroutine has finished, so it reflects the
			// building's on-screen position after the camera move.
			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(traderRect, HighlightConstants.BUILDING_SCALE, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon, 
					LocaKeys.TUTORIAL_speech_trader_tap_incentive, CharacterSpeechPanelLocation.Bottom).
				SetupHandInCenter();
			
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			// Open trader dialog
			yield return _commandFactory.Get<SelectTraderCommand>().ExecuteAsync(focusedNodePath);

			// Cleanup and restore default
			_cityEngine.SetPinchZoomEnabled(true);
		}
	}
}
